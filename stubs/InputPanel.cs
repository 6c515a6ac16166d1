// Stand-in for the phone's on-screen keyboard class (see README). Only a using alias names it;
// nothing is called on it.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
    }
}
