/*
 * Reports errors to the user and can also log them to a file. Show unwraps inner exceptions and
 * builds a user message, pulling OData error text out of web responses. It displays the message in
 * a box and then appends it to a timestamped log file when the LogErrors setting is checked. A
 * failure while building the message or writing the log is reported in a message box of its own.
 */
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using Simple.OData.Client;

namespace Weltador.Application.Prjmsp.Globals
{
    public static class PrjmspException
    {
        private static void LogErrors(Exception exception)
        {
            try
            {
                if (Properties.Settings.Default.LogErrors == CheckState.Checked)
                {
                    var pathName = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    // Keeps whatever comes before the first occurrence of "assembly". For example,
                    // C:\x\assembly\dl3\abc gives C:\x\, and the log subfolder is added after it.
                    var rootDir = pathName.Split(new[] { "assembly" }, StringSplitOptions.None)[0];
                    var dir = rootDir + Const.ERROR_LOG_PATH;
                    // Uses a 12-hour clock with an AM/PM marker and a trailing space. Errors in
                    // different seconds go to separate files, and errors in the same second are
                    // appended to one file.
                    var time = DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss-tt ");
                    var fileName = dir + time;
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    var sw = new StreamWriter(fileName + " " + ".txt", true);
                    sw.WriteLine(time + exception.Message);
                    sw.WriteLine(exception.StackTrace);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Failed to Log Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Keeps the exception's own message except in two cases: an OData error body on a
        /// WebRequestException, or a WebException wrapped in an HttpRequestException.
        /// </summary>
        private static string GetExceptionMessage(Exception exception)
        {
            string message = exception.Message;

            if (exception is WebRequestException)
            {
                WebRequestException webRequestException = (WebRequestException)exception;
                string response = webRequestException.Response;
                // A body that is empty or not an OData error keeps the exception's own message.
                ODataErrorResponse model = null;
                try
                {
                    model = JsonConvert.DeserializeObject<ODataErrorResponse>(response);
                }
                catch (JsonException)
                {
                }
                if (model?.error?.details != null && model.error.details.Count > 0)
                {
                    message = model.error.details[0].message;
                    // Keeps the text after the second colon, so "a: b: text" becomes "text". With
                    // fewer than two colons, resultStart is -1 and the whole message is kept.
                    int resultStart = message.IndexOf(":", message.IndexOf(":") + 1);
                    message = message.Substring(resultStart + 1).Trim();
                }
                else if (model?.error != null)
                {
                    message = model.error.message;
                }
            }
            if (exception is HttpRequestException)
            {
                var innerException = exception.InnerException;
                if (innerException != null)
                {
                    if (innerException is System.Net.WebException)
                    {
                        message = innerException.Message;
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Unwraps at most two InnerException levels, so a longer chain shows the third exception
        /// and not the deepest one. A null exception leaves the message null.
        /// </summary>
        public static void Show(Exception exception)
        {
            string caption = null;
            string message = null;
            Exception resolvedUserException = null;

            try
            {
                caption = "Error";

                if (exception != null)
                {
                    resolvedUserException = exception;

                    if (exception.InnerException != null)
                    {
                        resolvedUserException = exception.InnerException;

                        if (exception.InnerException.InnerException != null)
                        {
                            resolvedUserException = exception.InnerException.InnerException;
                        }
                    }

                    message = GetExceptionMessage(resolvedUserException);

                }
            }
            catch (Exception e)
            {
                // A failure while building the message shows the full ToString of that failure
                // instead.
                resolvedUserException = e;
                caption = "Unhandled Exception";
                message = resolvedUserException.ToString();
            }
            finally
            {
                // The box is modal, so logging happens only after the user closes it.
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogErrors(resolvedUserException);
            }
        }

        /// <summary>
        /// Types for Newtonsoft deserialization of an OData error body, holding code, message and a
        /// details list.
        /// </summary>
        private class ODataErrorResponse
        {
            public Error error { get; set; }
        }

        private class Error
        {
            public string code { get; set; }
            public string message { get; set; }
            public List<Detail> details { get; set; }
        }

        private class Detail
        {
            public string code { get; set; }
            public string message { get; set; }
        }
    }
}
