/*
 * Carries the editable details of an online user, namely full name, login name, email address and
 * mobile number, all as strings, for the update-online-user contract.
 */
namespace Obdero.Client.Infrastructure.Services.Api.User.DTClasses
{
    public class DTUpdateOnlineUserRequest : Obdero.Contracts.Frontend.Users.UpdateOnlineUser.IUpdateOnlineUserRequest
    {
        public string FullName { get; set; }

        public string LoginName { get; set; }

        public string EmailAddress { get; set; }

        public string MobileNumber { get; set; }
    }
}
