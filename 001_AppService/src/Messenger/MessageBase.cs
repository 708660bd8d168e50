namespace AppService.Messenger
{
    /// <summary>
    /// 消息的基礎類.
    /// </summary>
    public class MessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        public MessageBase()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        /// <param name="sender">Message發送者.</param>
        public MessageBase(object sender)
        {
            // Sender may be null. The setters are protected, so only subclasses can change Sender
            // or Target after construction.
            this.Sender = sender;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBase"/> class.
        /// </summary>
        /// <param name="sender">Message發送者.</param>
        /// <param name="target">目標對象.</param>
        public MessageBase(object sender, object target)
           : this(sender)
        {
            // Sender is already set by the chained constructor. Target stays null for messages
            // that need no target.
            this.Target = target;
        }

        /// <summary>
        /// 發送者.
        /// </summary>
        public object Sender { get; protected set; }

        /// <summary>
        /// 目標對象(如果Message需要).
        /// </summary>
        public object Target { get; protected set; }
    }
}
