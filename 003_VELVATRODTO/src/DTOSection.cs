/*
 * Holds a section's id and name with its subsections, and Dispose empties and drops that list.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace VELVATRO.DTO
{
    public class DTOSection
    {
        public DTOSection()
        {

        }

        public int Id { get; set; }

        public string Name { get; set; }

       
        public List<DTOSubSection> subsections = new List<DTOSubSection>();

       
        #region Implement IDisposable
        public void Dispose()
        {
            // The null check means that calling Dispose again after the first call does nothing.
            if (subsections != null)
            {
                subsections.Clear();
                subsections = null;
            }
        }
        #endregion Implement IDisposable

    }


 
}
