// Stand-in for the phone's dialler (see README): no call is made. It shows the number it was
// asked to dial, and prints it.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        public void Talk(string number, bool prompt)
        {
            Console.WriteLine("Dialling " + number);
            MessageBox.Show("Dialling " + number, "Phone");
        }
    }
}
