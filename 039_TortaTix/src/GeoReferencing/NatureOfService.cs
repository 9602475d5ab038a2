/*
 * Lists the kinds of service; NotDefined is the zero value.
 */
namespace TortaTix.GeoReferencing
{
    public enum NatureOfService {NotDefined, Particular, PublicAdministration};
}
