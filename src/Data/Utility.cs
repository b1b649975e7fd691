/*
 * Bundles the Weltador service helpers and the MS Project helpers, so callers share one object.
 * The MS Project helper is bound to the application passed to the constructor.
 */
using System;

namespace Weltador.Application.Prjmsp.Data
{
    /// <summary>
    /// Init class for utility classes
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Created in the constructor, independent of the application argument.
        /// </summary>
        public WeltadorUtilities Weltador { get; set; }

        public MspUtilities Msp { get; set; }

        public Utility(Microsoft.Office.Interop.MSProject.Application application)
        {
            try
            {
                Weltador = new WeltadorUtilities();
                Msp = new MspUtilities(application);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
