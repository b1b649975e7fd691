/*
 * Holds a project's id, texts, company, manager and optional start and finish dates, plus a helper
 * that turns a property selector into the property's name.
 */
using System;
using System.Linq.Expressions;

namespace Weltador.Application.Prjmsp.Entities
{
   class Project
   {
      internal string ProjectId { get; set; }
      internal string Name { get; set; }
      internal string Description { get; set; }

      internal DateTime? StartDate { get; set; }
      internal DateTime ? FinishDate { get; set; }


      public string Company
      {
         get;
         set;
      }

      public string Manager
      {
         get;
         set;
      }

      /// <summary>
      /// For p =&gt; p.Name this returns "Name". A body that is not a plain member access, such as
      /// p =&gt; p.Name + "x", returns null.
      /// </summary>
      internal static string GetPropertyName(Expression<Func<Project, string>> propertySelector)
      {
         if (propertySelector.Body.NodeType == ExpressionType.MemberAccess)
            return ((MemberExpression)propertySelector.Body).Member.Name;
         return null;
      }

   }
}
