/*
 * Declares FindService, a class with no members, in ALVOVIA.WebApi.
 */
using System.Net.Http;
using ALVOVIA.Common;
using ALVOVIA.Model;
using Newtonsoft.Json;

namespace ALVOVIA.WebApi
{
	public class FindService
	{
	}
}
