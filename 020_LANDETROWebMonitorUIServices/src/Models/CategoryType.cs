using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// A web category group with the categories (subtypes) in it.
    /// </summary>
    public class CategoryType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public IEnumerable<CategorySubType> Subtypes { get; set; }
    }

    public class CategorySubType
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
