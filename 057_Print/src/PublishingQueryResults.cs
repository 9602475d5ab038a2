/*
 * Two plain data holders: one pairs a list of property names with EC query results, the other
 * pairs a priority with an access string.
 */
using System.Collections.Generic;

using Bentley.EC.Persistence;

internal class PublishingQueryResultsHolder
{
    public System.Collections.Generic.List<string> PropertyNameList;
    public Bentley.EC.Persistence.QueryResults      QueryResults;
}

internal class PublishingPropertyValueInfo
{
    public int                Priority;
    public string             AccessString;
}
