namespace WindowsFormsApplication1
{
    /// <summary>
    /// The JSON kept in the S3 object: the list of customers.
    /// </summary>
    class ResponseObject
    {
        public ClientObject[] clients;
    }
}
