/*
 * Plain data holder pairing a status code and id with a message.
 */
using System.Management;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    class ServerResponseObject
    {
        public int status;
        public string message;
        public int id;
    }
}
