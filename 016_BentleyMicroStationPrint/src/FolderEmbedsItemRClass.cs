using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// FolderEmbedsItemClass defines the "FolderEmbedsItem" ECRelationshipClass which is the containment
    /// type relationship that a given folder can have with its subordinate children, where a folder is a print set
    /// or a folder and its children can be any print set item. Since this relationship is strength embedding
    /// it is stored in the dgn file as a contained XAttribute.
    /// </summary>
    internal sealed class FolderEmbedsItemRClass
    {
        public static ECRelationshipClass CreateFolderEmbedsItemRClass(LightweightClass folderClass, LightweightClass printSetItemClass)
        {
            ECRelationshipClass folderEmbedsItemRClass = new ECRelationshipClass("FolderEmbedsItem");
            folderEmbedsItemRClass.Strength = StrengthType.Embedding;

            folderEmbedsItemRClass.Source.AddClass(folderClass);
            // Each child has exactly one parent folder or print set.
            folderEmbedsItemRClass.Source.Cardinality = RelationshipCardinality.OneOne;
            folderEmbedsItemRClass.Source.IsPolymorphic = true;
            folderEmbedsItemRClass.Source.RoleLabel = "Parent";

            folderEmbedsItemRClass.Target.AddClass(printSetItemClass);
            // A parent may have zero or many children.
            folderEmbedsItemRClass.Target.Cardinality = RelationshipCardinality.ZeroMany;
            folderEmbedsItemRClass.Target.IsPolymorphic = true;
            folderEmbedsItemRClass.Target.RoleLabel = "Child";

            // we need to add order number property so that the order in which the items were added to the collection
            // are preserved.
            IECProperty property = new ECProperty("SortOrder", ECObjects.ECObjects.IntegerType);
            folderEmbedsItemRClass.Add(property);

            return folderEmbedsItemRClass;
        }
    }
}
