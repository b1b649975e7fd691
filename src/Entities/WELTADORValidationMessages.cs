/*
 * Exposes localized import and export validation messages as static read-only properties. Each
 * getter reads the string with the same name from the project's resources and replaces every
 * occurrence of Const.NEW_LINE_DISABLED with Const.NEW_LINE. This lets a resource entry mark line
 * breaks while being stored as one line. Nothing is cached: every access does a fresh lookup and
 * replacement, so a caller that needs the message several times can keep the returned string.
 * Adding a message means adding a resource entry and a property that follows the same pattern.
 */
using System;
using Weltador.Application.Prjmsp.Globals;
using System.Linq.Expressions;

namespace Weltador.Application.Prjmsp.Entities
{
   /// <summary>
   /// A static class with only getters: there is nothing to initialize and no shared mutable state
   /// between calls.
   /// </summary>
   internal static class WELTADORValidationMessages
   {
      //Hard coded validation errors when performing import or export
      internal static string ErrorActiveProjectNotSaved { get { return Weltador.Application.Prjmsp.Properties.Resources.ErrorActiveProjectNotSaved.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }

      //Hard coded validation errors when performen export with wrong data
      internal static string ExportErrorNothingToExport { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportErrorNothingToExport.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      /// <summary>
      /// Each property here reads the resource entry of the same name. Renaming a property
      /// therefore does not rename the resource entry; the generated accessor it calls must be
      /// renamed along with that entry.
      /// </summary>
      internal static string ExportFillinSubProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportFillinSubProjectId.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportNeedCorrectSubProject { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedCorrectSubProject.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportNeedResourceDescription { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedResourceDescription.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportNeedTask { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedTask.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportNeedResources { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedResources.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportNeedTaskDescription { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedTaskDescription.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportNeedSubProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportNeedSubProjectId.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      /// <summary>
      /// Like the others, the message is returned with its line-break markers already replaced.
      /// Callers can show it directly without any further conversion.
      /// </summary>
      internal static string ExportSubProjError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjError.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportTwoActError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportTwoActError.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportTwoSubError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportTwoSubError.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportUseWeltadorTable { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportUseWeltadorTable.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportValidateProject { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportValidateProject.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportSubProjectCorrectOutline { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjectCorrectOutline.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportSubProjectReview { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjectReview.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      /// <summary>
      /// The text is whatever the resource entry holds for the current lookup. Nothing in this
      /// class adds values such as lengths or ids to the message.
      /// </summary>
      internal static string ExportActivityLongError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportActivityLongError.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportSubProjectLongError { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportSubProjectLongError.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      internal static string ExportResourceIdDuplicated { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportResourceIdDuplicated.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      /// <summary>
      /// Its name says warning, but it is obtained exactly like the error messages above, and
      /// nothing here marks it differently.
      /// </summary>
      internal static string ExportWarningProjectDateChange { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportWarningProjectDateChange.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }

      //Hard coded validation errors when performing import with wrong project
      internal static string ImportErrorProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ImportErrorProjectId.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      /// <summary>
      /// Built by the same replace step as ImportErrorProjectId above. It is read separately so
      /// each import failure can have its own text.
      /// </summary>
      internal static string ImportMismatchProjectId { get { return Weltador.Application.Prjmsp.Properties.Resources.ImportMismatchProjectId.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }

      //Hard coded validation errors when getting sub project structure from WELTADOR
      internal static string SearchProjectError { get { return Weltador.Application.Prjmsp.Properties.Resources.SearchProjectError.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }

      //Hard coded validation errors when getting project from WELTADOR
      internal static string ExportProjNotExistsWeltador { get { return Weltador.Application.Prjmsp.Properties.Resources.ExportProjNotExistsWeltador.Replace(Const.NEW_LINE_DISABLED, Const.NEW_LINE); } }
      
   }
}
