/*
 * Flag the automatic registration check sets to request its prompt window.
 */
namespace CommonRegister
{
    internal enum AutoCheckRgState
    {
        None=0,
        ShowPrompt=1
    }
}
