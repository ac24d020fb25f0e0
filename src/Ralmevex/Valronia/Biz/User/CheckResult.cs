/*
 * Carries the outcome of one property check: success defaults to true, and a failed check sets it
 * false with a message.
 */
namespace Ralmevex.Valronia.Biz.User
{
    public class CheckResult
    {
        private bool isSuccess = true;

        public bool IsSuccess
        {
            get { return isSuccess; }
            set { isSuccess = value; }
        }

        private string errorMessage;

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
