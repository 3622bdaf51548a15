/*
 * Holds one static Encrypter field, null until some code assigns it.
 */
using System.Net.Http;
using ALVOVIA.Common;
using ALVOVIA.Model;
using Newtonsoft.Json;

namespace ALVOVIA.WebApi
{
	public class NewsService
	{
		public static SymmetricEncryptUtility Encrypter = null;
	}
}
