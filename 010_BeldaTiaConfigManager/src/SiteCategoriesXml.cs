/*
 * Defines the XML shape of the site category file: a SiteCategoryGrouping root holding a
 * CategoryTypes list of Type elements, each with ID and Name attributes and a Categories list of
 * Category elements carrying ID, Name and Value attributes.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    public class CategoryXML
    {
        [XmlAttribute]
        public int ID;

        [XmlAttribute]
        public string Name;
        /// <summary>
        /// The XML attribute is named Value; SiteCategoryClassifier copies it into Category.BcValue
        /// and matches ids against it.
        /// </summary>
        [XmlAttribute("Value")]
        public int BCValue;
    }
        [Serializable]
    public class CategoryTypeXML
    {
        [XmlAttribute]
        public int ID;

        [XmlAttribute]
        public string Name;

        [XmlArray("Categories")]
        [XmlArrayItem("Category")]
        public List<CategoryXML> Categories;
    }

    [Serializable]
    [XmlRoot("SiteCategoryGrouping")]
    [XmlInclude(typeof(CategoryTypeXML))]
    public class CategoryTypesXML
    {
        [XmlArray("CategoryTypes")]
        [XmlArrayItem("Type")]
        public List<CategoryTypeXML> CategoryTypes;
    }
}
