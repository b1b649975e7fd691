using System;
using System.Linq.Expressions;

namespace Weltador.Application.Prjmsp.Entities
{
   /// <summary>
   /// Each property reads its resource at access time, so the current UI culture applies. It also
   /// turns the literal text \r\n stored in the resource into a real line break. Example: a stored
   /// "Line one\r\nLine two", with the backslashes as plain characters, is shown on two lines. New
   /// messages need the same Replace call, or the escape shows up verbatim.
   /// </summary>
   internal static class WELTADORValidationMessages
   {
      //Hard coded validation errors when performing import or export
      internal static string ErrorActiveProjectNotSaved { get { return Weltador.Application.Prjmsp.Properties.Resources.ErrorActiveProjectNotSaved.Replace ( "\\r\\n", "\r\n" ); } }

      //Hard coded validation errors when performen export with wrong data
      internal static string ExportErrorNothingToExport { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportErrorNothingToExport.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportFillinSubProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportFillinSubProjectId.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportNeedCorrectSubProject { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedCorrectSubProject.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportNeedResourceDescription { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedResourceDescription.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportNeedTask { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedTask.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportNeedResources { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedResources.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportNeedTaskDescription { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedTaskDescription.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportNeedSubProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedSubProjectId.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportSubProjError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjError.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportTwoActError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportTwoActError.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportTwoSubError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportTwoSubError.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportUseWeltadorTable { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportUseWeltadorTable.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportValidateProject { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportValidateProject.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportSubProjectCorrectOutline { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjectCorrectOutline.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportSubProjectReview { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjectReview.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportActivityLongError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportActivityLongError.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportSubProjectLongError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjectLongError.Replace ( "\\r\\n", "\r\n" ); } }
      internal static string ExportResourceIdDuplicated { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportResourceIdDuplicated.Replace("\\r\\n", "\r\n"); } }
      /// <summary>
      /// The same conversion applies to messages whose names mark them as warnings rather than
      /// errors.
      /// </summary>
      internal static string ExportWarningProjectDateChange { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportWarningProjectDateChange.Replace("\\r\\n", "\r\n"); } }

      //Hard coded validation errors when performing import with wrong project
      internal static string ImportErrorProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ImportErrorProjectId.Replace("\\r\\n", "\r\n"); } }
      internal static string ImportMismatchProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ImportMismatchProjectId.Replace("\\r\\n", "\r\n"); } }

      //Hard coded validation errors when getting sub project structure from WELTADOR
      internal static string SearchProjectError { get { return Weltador.Application.Prjmsp.Properties.Resources.SearchProjectError.Replace("\\r\\n", "\r\n"); } }

      //Hard coded validation errors when getting project from WELTADOR
      internal static string ExportProjNotExistsWeltador { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportProjNotExistsWeltador.Replace("\\r\\n", "\r\n"); } }
      
   }
}
