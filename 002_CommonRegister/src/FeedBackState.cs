/*
 * States of a feedback send: idle, in progress, succeeded, failed.
 */
namespace CommonRegister
{
   public enum FeedBackState
    {
        None,IsSending,SendSuccess,SendFailed
    }
}
