/*
 * Declares an internal class with a parameterless constructor that does nothing.
 */
using Microsoft.Win32;

namespace WindowsFormsApplication1.Classes
{
    class Autolock
    {
        public Autolock()
        {
           
        }
    }

    
}
