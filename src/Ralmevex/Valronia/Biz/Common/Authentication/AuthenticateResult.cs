/*
 * Authentication outcomes: Success is zero and the rest count upward in order, so CheckSuccess is
 * one and AuthenticateFailed is twelve.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    /// <summary>
    /// 认证结果
    /// </summary>
    public enum AuthenticateResult
    {
        Success = 0,
        CheckSuccess,
        CheckSeverFailed,
        CheckPasswordFailed,
        CheckUserNameFailed,
        FailedManyTimes,
        CheckAuthenticateTypeFailed,
        PasswordNotCorrect,
        AuthUserNotCorrect,
        ServiceNameNotCorrect,
        CheckAuthenticateServiceTypeFailed,
        AlreadyLogin,
        AuthenticateFailed
    }
}
