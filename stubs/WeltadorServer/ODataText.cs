// Replacement for the business system's OData services, for running and testing the add-in here:
// the text forms the replacement client sends ($filter, function parameters and keys, $batch
// multipart bodies), the error body, and field access on the JSON rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WeltadorServer
{
   /// <summary>
   /// A failed request: HTTP status plus the OData error body the add-in reads
   /// (details[0].message is "code:name: text").
   /// </summary>
   internal sealed class ServiceError : Exception
   {
      internal int Status { get; }
      internal string Code { get; }
      internal string Name { get; }

      internal ServiceError(int status, string code, string name, string text) : base(text)
      {
         Status = status;
         Code = code;
         Name = name;
      }

      internal JObject Body()
      {
         var detail = new JObject { ["code"] = Status, ["message"] = Code + ":" + Name + ": " + Message };
         var error = new JObject { ["code"] = Code, ["message"] = Message, ["details"] = new JArray(detail) };
         return new JObject { ["error"] = error };
      }
   }

   /// <summary>One request inside a $batch body.</summary>
   internal sealed class BatchOperation
   {
      internal string Method;
      internal string Url;
      internal string ContentId;
      internal string Body;
   }

   /// <summary>A change set, or a lone request outside one.</summary>
   internal sealed class BatchGroup
   {
      internal bool IsChangeset;
      internal List<BatchOperation> Operations = new List<BatchOperation>();
   }

   internal static class ODataText
   {
      #region JSON rows

      /// <summary>Parses JSON keeping date strings as they were sent.</summary>
      internal static JToken ParseJson(string text)
      {
         using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
         {
            return JToken.ReadFrom(reader, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
         }
      }

      internal static JToken Field(JObject row, string name)
      {
         JToken value = row.GetValue(name, StringComparison.OrdinalIgnoreCase);
         return value == null || value.Type == JTokenType.Null ? null : value;
      }

      internal static string Str(JObject row, string name)
      {
         var value = Field(row, name) as JValue;
         return value == null ? null : Convert.ToString(value.Value, CultureInfo.InvariantCulture);
      }

      internal static double? Num(JObject row, string name)
      {
         string text = Str(row, name);
         double result;
         return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : (double?)null;
      }

      /// <summary>A copy of a field for another row; JSON null when it is absent.</summary>
      internal static JToken Copy(JObject row, string name)
      {
         JToken value = Field(row, name);
         return value == null ? JValue.CreateNull() : value.DeepClone();
      }

      #endregion

      #region Tokens of $filter, parameters and keys

      private sealed class Token
      {
         internal bool IsString;
         internal string Text;
      }

      private static List<Token> Tokenize(string text)
      {
         var tokens = new List<Token>();
         int i = 0;
         while (i < text.Length)
         {
            char c = text[i];
            if (char.IsWhiteSpace(c))
            {
               i++;
            }
            else if (c == '(' || c == ')' || c == ',' || c == '=')
            {
               tokens.Add(new Token { Text = c.ToString() });
               i++;
            }
            else if (c == '\'')
            {
               var sb = new StringBuilder();
               i++;
               while (true)
               {
                  if (i >= text.Length)
                  {
                     throw BadText("Unterminated string literal in: " + text);
                  }
                  if (text[i] == '\'')
                  {
                     if (i + 1 < text.Length && text[i + 1] == '\'')
                     {
                        sb.Append('\'');
                        i += 2;
                        continue;
                     }
                     i++;
                     break;
                  }
                  sb.Append(text[i++]);
               }
               tokens.Add(new Token { IsString = true, Text = sb.ToString() });
            }
            else
            {
               int start = i;
               while (i < text.Length && !char.IsWhiteSpace(text[i]) && "(),='".IndexOf(text[i]) < 0)
               {
                  i++;
               }
               tokens.Add(new Token { Text = text.Substring(start, i - start) });
            }
         }
         return tokens;
      }

      private static ServiceError BadText(string text)
      {
         return new ServiceError(400, "INVALID_REQUEST", "Syntax", text);
      }

      private static bool Is(List<Token> tokens, int pos, string text)
      {
         return pos < tokens.Count && !tokens[pos].IsString && string.Equals(tokens[pos].Text, text, StringComparison.OrdinalIgnoreCase);
      }

      private static void Expect(List<Token> tokens, ref int pos, string text)
      {
         if (!Is(tokens, pos, text))
         {
            throw BadText("Expected '" + text + "' at token " + (pos + 1));
         }
         pos++;
      }

      /// <summary>A quoted string, null, or a bare number.</summary>
      private static string Literal(List<Token> tokens, ref int pos)
      {
         if (pos >= tokens.Count || (!tokens[pos].IsString && "(),=".Contains(tokens[pos].Text)))
         {
            throw BadText("Expected a value at token " + (pos + 1));
         }
         Token token = tokens[pos++];
         // Only the lowercase bare word null gives null; other unquoted OData literals, such as
         // true, false or typed forms, come back as their raw token text.
         if (!token.IsString && token.Text == "null")
         {
            return null;
         }
         return token.Text;
      }

      /// <summary>Function parameters: name='value',name2='value' ('' doubles a quote).</summary>
      internal static Dictionary<string, string> ParseParameters(string text)
      {
         var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
         List<Token> tokens = Tokenize(text);
         int pos = 0;
         while (pos < tokens.Count)
         {
            if (tokens[pos].IsString)
            {
               throw BadText("Expected a parameter name in: " + text);
            }
            string name = tokens[pos++].Text;
            Expect(tokens, ref pos, "=");
            result[name] = Literal(tokens, ref pos);
            if (pos < tokens.Count)
            {
               Expect(tokens, ref pos, ",");
            }
         }
         return result;
      }

      /// <summary>Key: 'P1' or ProjectId='P1'.</summary>
      internal static string ParseKey(string text)
      {
         // Only a single-part key is read. A composite key such as A='1',B='2', which OData
         // allows, makes seven tokens, so Literal takes A and the leftover tokens end in Bad key.
         List<Token> tokens = Tokenize(text);
         int pos = 0;
         if (tokens.Count == 3 && Is(tokens, 1, "="))
         {
            pos = 2;
         }
         string key = Literal(tokens, ref pos);
         if (pos != tokens.Count)
         {
            throw BadText("Bad key: " + text);
         }
         return key;
      }

      #endregion

      #region $filter

      /// <summary>
      /// The forms EntityService.GetFilterString builds: K eq 'v', K ne 'v', contains(K, 'v'),
      /// startswith(K, 'v'), endswith(K, 'v'), K possibly tolower(K) or toupper(K), joined by and.
      /// Text compares ordinally; a missing or null field matches nothing.
      /// </summary>
      internal static Func<JObject, bool> ParseFilter(string text)
      {
         // Only terms joined by and are read here; or, not, brackets around terms and the
         // comparison operators gt, ge, lt and le, which OData $filter defines, fail with a 400
         // Syntax error.
         List<Token> tokens = Tokenize(text);
         int pos = 0;
         Func<JObject, bool> result = FilterTerm(tokens, ref pos);
         while (pos < tokens.Count)
         {
            Expect(tokens, ref pos, "and");
            Func<JObject, bool> left = result;
            Func<JObject, bool> right = FilterTerm(tokens, ref pos);
            result = row => left(row) && right(row);
         }
         return result;
      }

      private static Func<JObject, bool> FilterTerm(List<Token> tokens, ref int pos)
      {
         foreach (string function in new[] { "contains", "startswith", "endswith" })
         {
            if (Is(tokens, pos, function) && Is(tokens, pos + 1, "("))
            {
               pos += 2;
               Func<JObject, string> operand = FilterOperand(tokens, ref pos);
               Expect(tokens, ref pos, ",");
               string value = Literal(tokens, ref pos) ?? string.Empty;
               Expect(tokens, ref pos, ")");
               return row =>
               {
                  string field = operand(row);
                  if (field == null)
                  {
                     return false;
                  }
                  if (function == "contains")
                  {
                     return field.IndexOf(value, StringComparison.Ordinal) >= 0;
                  }
                  return function == "startswith" ? field.StartsWith(value, StringComparison.Ordinal) : field.EndsWith(value, StringComparison.Ordinal);
               };
            }
         }

         Func<JObject, string> left = FilterOperand(tokens, ref pos);
         bool equal = Is(tokens, pos, "eq");
         if (!equal && !Is(tokens, pos, "ne"))
         {
            throw BadText("Expected eq or ne at token " + (pos + 1));
         }
         pos++;
         string literal = Literal(tokens, ref pos);
         // Both sides compare as text: the field goes through Str and an unquoted literal stays as
         // its token text. So Price eq 5.0 does not match a field holding 5, whose invariant text
         // is "5", where OData compares numbers by value.
         return row => string.Equals(left(row), literal, StringComparison.Ordinal) == equal;
      }

      private static Func<JObject, string> FilterOperand(List<Token> tokens, ref int pos)
      {
         if ((Is(tokens, pos, "tolower") || Is(tokens, pos, "toupper")) && Is(tokens, pos + 1, "("))
         {
            bool lower = Is(tokens, pos, "tolower");
            pos += 2;
            Func<JObject, string> inner = FilterOperand(tokens, ref pos);
            Expect(tokens, ref pos, ")");
            return row =>
            {
               string value = inner(row);
               return value == null ? null : lower ? value.ToLowerInvariant() : value.ToUpperInvariant();
            };
         }
         if (pos >= tokens.Count || tokens[pos].IsString || "(),=".Contains(tokens[pos].Text))
         {
            throw BadText("Expected a property name at token " + (pos + 1));
         }
         string name = tokens[pos++].Text;
         return row => Str(row, name);
      }

      #endregion

      #region $batch

      /// <summary>The boundary parameter of a multipart Content-Type.</summary>
      internal static string Boundary(string contentType)
      {
         foreach (string part in (contentType ?? string.Empty).Split(';'))
         {
            string p = part.Trim();
            if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))
            {
               return p.Substring("boundary=".Length).Trim('"');
            }
         }
         throw BadText("multipart Content-Type without boundary: " + contentType);
      }

      /// <summary>
      /// Reads a multipart/mixed $batch body leniently: each part's boundary comes from its own
      /// Content-Type, line ends may be CRLF or LF.
      /// </summary>
      internal static List<BatchGroup> ParseBatch(string body, string boundary)
      {
         var groups = new List<BatchGroup>();
         foreach (string part in SplitMultipart(body, boundary))
         {
            Dictionary<string, string> headers;
            string content;
            SplitHeaders(part, out headers, out content);
            string type;
            headers.TryGetValue("Content-Type", out type);
            var group = new BatchGroup();
            if (type != null && type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
               group.IsChangeset = true;
               foreach (string inner in SplitMultipart(content, Boundary(type)))
               {
                  group.Operations.Add(ParseOperation(inner));
               }
            }
            else
            {
               group.Operations.Add(ParseOperation(part));
            }
            groups.Add(group);
         }
         return groups;
      }

      private static List<string> SplitMultipart(string body, string boundary)
      {
         var parts = new List<string>();
         StringBuilder current = null;
         foreach (string line in body.Replace("\r\n", "\n").Split('\n'))
         {
            string trimmed = line.TrimEnd();
            if (trimmed == "--" + boundary || trimmed == "--" + boundary + "--")
            {
               if (current != null)
               {
                  parts.Add(current.ToString());
               }
               current = trimmed == "--" + boundary ? new StringBuilder() : null;
               continue;
            }
            if (current != null)
            {
               current.Append(line).Append('\n');
            }
         }
         return parts;
      }

      /// <summary>Header lines up to the first blank line (leading blank lines skipped if asked).</summary>
      private static void SplitHeaders(string text, out Dictionary<string, string> headers, out string rest, bool skipLeadingBlank = true)
      {
         headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
         string[] lines = text.Replace("\r\n", "\n").Split('\n');
         int i = 0;
         while (skipLeadingBlank && i < lines.Length && lines[i].Trim().Length == 0)
         {
            i++;
         }
         for (; i < lines.Length && lines[i].Trim().Length > 0; i++)
         {
            int colon = lines[i].IndexOf(':');
            if (colon > 0)
            {
               headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }
         }
         rest = string.Join("\n", lines.Skip(i + 1));
      }

      /// <summary>
      /// A part holding MIME headers, then "POST url HTTP/1.1", headers, a blank line and the
      /// body. The request line is found by its shape, so missing MIME headers do no harm.
      /// </summary>
      private static BatchOperation ParseOperation(string part)
      {
         string[] lines = part.Replace("\r\n", "\n").Split('\n');
         int i = 0;
         string[] requestLine = null;
         for (; i < lines.Length; i++)
         {
            string[] words = lines[i].Trim().Split(' ');
            if (words.Length == 3 && words[2].StartsWith("HTTP/", StringComparison.OrdinalIgnoreCase))
            {
               requestLine = words;
               break;
            }
         }
         if (requestLine == null)
         {
            throw BadText("A $batch part holds no request line");
         }
         Dictionary<string, string> mimeHeaders;
         Dictionary<string, string> requestHeaders;
         string ignored;
         string body;
         SplitHeaders(string.Join("\n", lines.Take(i)), out mimeHeaders, out ignored);
         SplitHeaders(string.Join("\n", lines.Skip(i + 1)), out requestHeaders, out body, false);
         var operation = new BatchOperation { Method = requestLine[0].ToUpperInvariant(), Url = requestLine[1], Body = body.Trim() };
         string id;
         if (mimeHeaders.TryGetValue("Content-ID", out id) || requestHeaders.TryGetValue("Content-ID", out id))
         {
            operation.ContentId = id;
         }
         return operation;
      }

      /// <summary>The entity set an operation's URL names: its last path segment.</summary>
      internal static string SetOfUrl(string url)
      {
         int query = url.IndexOf('?');
         string path = query < 0 ? url : url.Substring(0, query);
         // Only the last path segment counts. Orders('1')/Lines gives Lines, and Orders('1') gives
         // Orders('1') itself, while an OData service resolves the whole path.
         return Uri.UnescapeDataString(path.TrimEnd('/').Split('/').Last());
      }

      #endregion
   }
}
