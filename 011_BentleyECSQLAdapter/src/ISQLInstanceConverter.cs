/*
 * Declares a two-way converter between the adapter's SQLInstance and SQLRelationshipInstance
 * objects, their IDs and the caller's own instance objects and ID strings. It also has write-only
 * setters for the hooks that the ModifyInstanceAfterSelect and ModifyInstanceBeforeCommit
 * delegates describe.
 */
namespace Bentley.EC.SQLAdapter
{
    public interface ISQLInstanceConverter
    {
        object FromSQLInstance(SQLInstance sqlInstance);

        SQLInstance ToSQLInstance(object ecInstance);

        object FromSQLRelationshipInstance(SQLRelationshipInstance sqlRelationshipInstance);

        SQLRelationshipInstance ToSQLRelationshipInstance(object ecRelationship);

        string FromSQLInstanceID(object instanceID);

        object ToSQLInstanceID(string ecInstanceID);

        string FromSQLRelationshipInstanceID(SQLRelationshipInstance relationshipInstance);

        object ToSQLRelationshipInstanceID(string ecInstanceID);

        ModifyInstanceAfterSelect ModifyInstanceAfterSelectDelegate { set; }

        ModifyInstanceBeforeCommit ModifyInstanceBeforeCommitDelegate { set; }
    }
}
