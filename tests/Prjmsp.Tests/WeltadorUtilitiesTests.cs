/*
 * Checks the paging used to send rows. GetIterations gives the number of pages for a row total,
 * and GetUpperbound gives each page's end row. For example, 2500 rows give 3 pages ending at 1000,
 * 2000 and 2500.
 */
using Weltador.Application.Prjmsp.Data;
using Xunit;

namespace Prjmsp.Tests
{
   /// <summary>
   /// Every export step sends its rows in pages of 1000 through GetIterations/GetUpperbound.
   /// </summary>
   public class WeltadorUtilitiesTests
   {
      [Theory]
      [InlineData(0, 0, new int[0])]
      [InlineData(999, 1, new[] { 999 })]
      [InlineData(1000, 1, new[] { 1000 })]
      [InlineData(2500, 3, new[] { 1000, 2000, 2500 })]
      public void PagesCoverEveryRowOnce(int total, int pages, int[] upperBounds)
      {
         var utilities = new WeltadorUtilities();
         Assert.Equal(pages, utilities.GetIterations(total));
         // Zero rows give an empty array, so no round runs.
         for (int round = 0; round < upperBounds.Length; round++)
         {
            Assert.Equal(upperBounds[round], utilities.GetUpperbound(round, total));
         }
      }
   }
}
