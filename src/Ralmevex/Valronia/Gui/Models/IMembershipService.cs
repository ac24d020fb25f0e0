/*
 * Contract over membership operations: minimum password length, credential checks, account
 * creation that reports a MembershipCreateStatus, and password changes.
 */
using System.Web.Security;

namespace Ralmevex.Valronia.Gui.Models
{
    // Not Mocked Membership
    public interface IMembershipService
    {
        int MinPasswordLength { get; }

        bool ValidateUser(string userName, string password);
        MembershipCreateStatus CreateUser(string userName, string password, string email);
        bool ChangePassword(string userName, string oldPassword, string newPassword);
    }
}
