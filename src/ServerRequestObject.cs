/*
 * Plain data holder carrying a single message string, with no behavior.
 */
using System.Management;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    class ServerRequestObject
    {
        public string message;
    }
}
