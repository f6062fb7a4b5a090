/*
 * Error payload holding a message, a numeric code and an exception type name.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    public class ExceptionDto
    {
        public string Message { get; set; }
        public int ErrorCode { get; set; }
        public string ExceptionType { get; set; }
    }
}
