/*
 * Wraps one exception so callers can read it through plain methods: a message for display, the
 * type name, a debug trace, and a cursor that walks the inner-exception chain. The cursor starts
 * empty. MoveInner first lands on the wrapped exception and then steps inward, and the GetCurrent
 * methods read wherever it stands. Those methods therefore need a MoveInner call that returned
 * true first, and Reset puts the cursor back at the start.
 */
using System;
using System.Text;


namespace Weltador.Application.Prjmsp.Services.Authentication
{
	public class ExceptionWrapper : WrapperBase
	{
		private Exception ex;
		/// <summary>
		/// Cursor for MoveInner; null means no step has been taken yet.
		/// </summary>
		private Exception currentException;

		public ExceptionWrapper(Exception ex)
		{
			this.ex = ex;
			Reset();
		}

        	public StringData to_string(){
            		return StringData.fromString(ToString());	
        	}

		/// <summary>
		/// For WebRequestException, returns the text after the first "message" found after
		/// "details", up to the next "}", minus one trailing character. Without "message" or "}"
		/// there, the whole response is returned.
		/// </summary>
		public string GetExceptionMessage()
		{
			if (ex is Simple.OData.Client.WebRequestException)
			{
				var wex = (Simple.OData.Client.WebRequestException)ex;
				string response = wex.Response;

				//runs if the response carries error details
				if (response.Contains("details"))
				{

			string details= response.Substring(response.IndexOf("details") + "details".Length,
			response.Length - (response.IndexOf("details") + "details".Length));
			// Example: with details ":[{"code":"x","message":"Bad"}]", start skips the 10
			// characters of message":", the cut up to "}" gives Bad" and the final Remove drops
			// the closing quote, leaving Bad.
			int start = details.IndexOf("message") + "message\":\"".Length;
			int end = details.IndexOf("}", start);
			if (details.IndexOf("message") < 0 || end < 0)
				return response;

			string output=details.Substring(start,end-start);
					return output.Remove(output.Length-1);
				}
				else
					return wex.Response;
			}


			return ex.Message;
		}

		public string GetExceptionType()
		{
			return ex.GetType().FullName;
		}

		public void Reset()
		{
			currentException = null;
		}

		/// <summary>
		/// Returns false when nothing is wrapped or once the chain ends, and in that case the
		/// cursor stays on the innermost exception.
		/// </summary>
		public bool MoveInner()
		{
			if (currentException == null)
			{
				if (ex != null)
				{
					currentException = ex;
					return true;
				}

				return false;
			}
			else
			{
				if (currentException.InnerException != null)
				{
					currentException = currentException.InnerException;
					return true;
				}

				return false;
			}
		}

		public string GetCurrentExceptionType()
		{
			return currentException.GetType().FullName;
		}

		public string GetCurrentExceptionMessage()
		{
			return currentException.Message;
		}

		public string GetCurrentExceptionToString()
		{
			return currentException.ToString();
		}

		public string GetDebugTraceMessage()
		{
			Exception e = ex;
			StringBuilder stackTrace = new StringBuilder();

			// A web request error gives only its own line and the raw response. Any other
			// exception writes every exception down the chain with its ToString, separated by
			// dashed lines, and a null exception gives an empty string.
			if (e != null && e is Simple.OData.Client.WebRequestException)
			{
				var wex = (Simple.OData.Client.WebRequestException)e;

				stackTrace.AppendLine(
					wex.GetType().FullName + " : " +
					wex.Message);
				stackTrace.AppendLine(wex.Response);
			}
			else
			{
				while (e != null)
				{
					stackTrace.AppendLine(
						e.GetType().FullName + " : " +
						e.Message);
					stackTrace.AppendLine(e.ToString());

					e = e.InnerException;

					if (e != null)
						stackTrace.AppendLine("----------------------------------");
				}
			}

			return stackTrace.ToString();
		}
	}
}
