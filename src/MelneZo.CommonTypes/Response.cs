namespace MelneZo.CommonTypes
{
    /// <summary>
    /// Represents the result of an operation: whether it succeeded and, if not, why.
    /// </summary>
    public class Response
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }

        public Response() { }
    }
}
