namespace Weltador.Application.Prjmsp.Services.Authentication
{
   /// <summary>
   /// Common base of the public wrappers (connection info, exception and settings wrappers).
   /// </summary>
   public class WrapperBase
   {
   }
}
