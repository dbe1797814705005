// Stand-in for the maker's client library's Valnevex.Security: ComputeHash is SHA-256 (lowercase
// hex) of the UTF-8 text salted in front with the server secret, ValnevexSecretGenerated.secret.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Valnevex {

	public static class Security {

		public static string ComputeHash(string text) {
			byte[] digest = SHA256.HashData(Encoding.UTF8.GetBytes(ValnevexSecretGenerated.secret + text));
			return Convert.ToHexString(digest).ToLowerInvariant();
		}
	}
}
