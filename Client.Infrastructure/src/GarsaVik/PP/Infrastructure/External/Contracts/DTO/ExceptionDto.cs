namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    /// <summary>
    /// Carries an error's message, numeric code and type name together.
    /// </summary>
    public class ExceptionDto
    {
        public ExceptionDto()
        {
            
        }

        public string Message { get; set; } // сообщение об ошибке

        public int ErrorCode { get; set; } // код ошибки

        public string ExceptionType { get; set; } // тип ошибки
    }
}
