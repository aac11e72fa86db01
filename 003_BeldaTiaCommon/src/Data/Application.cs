/*
 * Describes one application entry for the data contract and gives it value equality over its ten
 * public fields. Equals and GetHashCode read the same ten fields, so equal instances always hash
 * alike and can serve as keys in dictionaries or sets. The fields are public and mutable, so
 * changing one after an instance is stored in a hashed collection changes its hash.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Application
    {
        #region Constructors

        public Application()
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns false for null or any object that is not an Application; strings compare by
        /// value through ==, and two null strings count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Application app = obj as Application;

            return
                app != null &&
                this.Category == app.Category &&
                this.Description == app.Description &&
                this.GUIDString == app.GUIDString &&
                this.Index == app.Index &&
                this.Name == app.Name &&
                this.PluginName == app.PluginName &&
                this.ProductivityIndex == app.ProductivityIndex &&
                this.Reference == app.Reference &&
                this.Risk == app.Risk &&
                this.SoftwareFlags == app.SoftwareFlags;
        }

        public override int GetHashCode()
        {
            // Starts from the FNV offset basis and, for each field, multiplies by the FNV prime
            // and then XORs in the field's hash, since * binds tighter than ^. The multiply wraps
            // on overflow in the default unchecked context, and a null string adds 0. Field order
            // matters, so reordering these steps changes every hash value.
            int hashCode = unchecked((int)2166136261);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Category) ? this.Category.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Description) ? this.Description.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.GUIDString) ? this.GUIDString.GetHashCode() : 0);

            // For the int fields the null test boxes the value and is never true, so the int
            // itself is XORed in, because an int's hash is its value.
            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Index) ? this.Index.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Name) ? this.Name.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.PluginName) ? this.PluginName.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.ProductivityIndex) ? this.ProductivityIndex.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Reference) ? this.Reference.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.Risk) ? this.Risk.GetHashCode() : 0);

            hashCode =
                hashCode * 16777619 ^ (!ReferenceEquals(null, this.SoftwareFlags) ? this.SoftwareFlags.GetHashCode() : 0);

            return hashCode;
        }

        #endregion

        #region Public attributes

        [DataMember]
        public string GUIDString;

        [DataMember]
        public int Index;

        [DataMember]
        public string Name;

        [DataMember]
        public string Description;

        [DataMember]
        public string Category;

        [DataMember]
        public int ProductivityIndex;

        [DataMember]
        public int Risk;

        [DataMember]
        public int SoftwareFlags;

        [DataMember]
        public string Reference;

        [DataMember]
        public string PluginName;

        #endregion
    }
}
