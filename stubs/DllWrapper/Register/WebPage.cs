// Stand-in for the vendor's licence client DllWrapper (its native library and licence server
// can't be had): a page the licence server asks the program to show on start.
namespace DllWrapper.Register
{
    public class WebPage
    {
    }
}
