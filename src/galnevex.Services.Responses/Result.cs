/*
 * Carries a service call's outcome: Ok flags success, Message holds the error text, and the
 * generic form adds a Value. Factory methods build each case, and the generic FromError hides the
 * base one so it returns Result<T>.
 */
namespace galnevex.Services.Responses
{
    public class Result
    {
        public bool Ok { get; set; }
        public string Message { get; set; }

        public static Result FromOk()
        {
            return new Result { Ok = true };
        }

        public static Result FromError(string message)
        {
            return new Result { Ok = false, Message = message };
        }
    }

    public class Result<T> : Result
    {
        public T Value { get; set; }

        public static Result<T> FromOk(T value)
        {
            return new Result<T> { Ok = true, Value = value };
        }

        public static new Result<T> FromError(string message)
        {
            return new Result<T> { Ok = false, Message = message };
        }
    }
}
