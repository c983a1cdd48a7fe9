// Stand-in for the Parse back end (no server here): users live in this process, and every Task is
// already complete when it is returned. Cloud functions have no code here: they are logged and
// return the default value.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	public class ParseUser
	{
		public static ParseUser CurrentUser { get; private set; }

		public string Username { get; set; }
		public string Password { get; set; }

		public Task SignUpAsync()
		{
			CurrentUser = this;
			Debug.Log("Parse: signed up " + Username);
			return Task.CompletedTask;
		}

		public static void LogOut()
		{
			CurrentUser = null;
			Debug.Log("Parse: logged out");
		}
	}

	public static class ParseCloud
	{
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			Debug.Log("Parse: cloud function " + name);
			return Task.FromResult(default(T));
		}
	}

	public class ParseException : Exception
	{
		public int Code { get; set; }
	}
}
