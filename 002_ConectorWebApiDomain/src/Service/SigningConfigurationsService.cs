/*
 * Turns a secret string into a symmetric signing key and matching HMAC-SHA256 SigningCredentials,
 * both exposed as read-only properties for Microsoft.IdentityModel.Tokens signing.
 */
using Microsoft.IdentityModel.Tokens;
using System.Security.Cryptography;
using System.Text;

namespace ConectorWebApi.Domain.Service
{
    public class SigningConfigurationsService
    {
        public SecurityKey Key { get; }
        public SigningCredentials SigningCredentials { get; }

        public SigningConfigurationsService(string _Secret)
        {
            // Encoding.ASCII maps each character to one byte and each non-ASCII character to '?',
            // so the key length in bytes equals the secret's character count.
            var keyByteArray = Encoding.ASCII.GetBytes(_Secret);
            using (var provider = new RSACryptoServiceProvider(2048))
            {
                Key = new SymmetricSecurityKey(keyByteArray);
            }
            SigningCredentials = new SigningCredentials(
                Key, "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256");
        }
    }
}
