/*
 * Carries an email address and an entity id for an online user's reset-password link request;
 * EmailAddress is nullable and EntityId defaults to 0.
 */
using Obdero.Contracts.Frontend.Users.OnlineUsersResetPassword;

namespace Obdero.Client.Infrastructure.Services.Api.User.DTClasses
{
    public class DTOnlineUserResetPasswordLinkRequest : IOnlineUserResetPasswordLinkRequest
    {
        public string? EmailAddress { get; set; }

        public int EntityId { get; set; }
    }
}
