namespace Weltador.Application.Prjmsp.Services.Authentication
{
   /// <summary>
   /// Text handed out by the public wrappers, such as ExceptionWrapper.to_string().
   /// </summary>
   public class StringData
   {
      private readonly string text;

      private StringData(string text)
      {
         this.text = text;
      }

      public static StringData fromString(string text)
      {
         return new StringData(text);
      }

      public override string ToString()
      {
         return text;
      }
   }
}
