namespace WindowsFormsApplication1
{
    /// <summary>
    /// One customer. customerNotes is stored encrypted with Classes.Encryption.
    /// </summary>
    class ClientObject
    {
        public string name;
        public string customerNotes;

        public override string ToString()
        {
            return name;
        }
    }
}
