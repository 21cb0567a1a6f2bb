/*
 * Builds success or failure results: the static factories set Successfull and fill MessageList,
 * which starts empty on each new instance so messages can be added without a null check. The
 * generic subclass adds Data, which its factories set even on failure, so a caller can get data
 * back together with the reasons.
 */
namespace RhoLogic
{
    /// <summary>
    /// Result of a call that may fail: Successfull tells the outcome, MessageList the reasons.
    /// </summary>
    public class ResponseResult
    {
        public bool Successfull { get; set; }
        public List<string> MessageList { get; set; } = new List<string>();

        public static ResponseResult Succeed()
        {
            return new ResponseResult { Successfull = true };
        }

        public static ResponseResult UnSucceed(Exception ex)
        {
            var result = new ResponseResult { Successfull = false };
            // A null exception still gives a failed result, only with an empty MessageList.
            if (ex != null)
            {
                result.MessageList.Add(ex.Message);
            }
            return result;
        }

        public static ResponseResult UnSucceed(string message)
        {
            var result = new ResponseResult { Successfull = false };
            if (message != null)
            {
                result.MessageList.Add(message);
            }
            return result;
        }
    }

    /// <summary>
    /// A ResponseResult that also carries the data of the call.
    /// </summary>
    public class ResponseResult<T> : ResponseResult
    {
        public T Data { get; set; }

        public ResponseResult()
        {
        }

        public static ResponseResult<T> Succeed(T data)
        {
            return new ResponseResult<T> { Successfull = true, Data = data };
        }

        public static ResponseResult<T> UnSucceed(T data, Exception ex)
        {
            var result = new ResponseResult<T> { Successfull = false, Data = data };
            if (ex != null)
            {
                result.MessageList.Add(ex.Message);
            }
            return result;
        }

        public static ResponseResult<T> UnSucceed(T data, List<string> messageList)
        {
            var result = new ResponseResult<T> { Successfull = false, Data = data };
            // A null list leaves MessageList empty; a given list has its items copied in with
            // AddRange, so later changes to that list do not reach the result.
            if (messageList != null)
            {
                result.MessageList.AddRange(messageList);
            }
            return result;
        }
    }
}
