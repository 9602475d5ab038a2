/*
 * Holds a fixed set of Guid identifiers as public static fields, one per named feature, grouped
 * only by naming prefix and the existing heading comments. The Guid(string) constructor parses
 * each value from its literal during static initialization, no later than the first access to a
 * static field. Callers read a field and compare or pass the value. The class has no methods and
 * no way to map a Guid back to a name. The fields are not readonly, so the values stay fixed only
 * while no code assigns to them.
 */
using System;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Only static fields are declared, so every member is reached through the type name; an
    /// instance would carry no state.
    /// </summary>
    public class TGFeatureIds
    {
        /// <summary>
        /// Guid is a value type, so reading a field yields a copy of the 128-bit value, and
        /// equality against a stored id compares all 16 bytes, not object identity.
        /// </summary>
        public static Guid TEST = new Guid("12f66dd8-acb8-49d2-b4bd-ef1b7e9ba62e");

        /// <summary>
        /// If any literal below were malformed, the Guid constructor would throw FormatException
        /// during static initialization. That surfaces as TypeInitializationException on first use
        /// and makes every field in the class unusable, not just the bad one.
        /// </summary>
        public static Guid TG_COMMUNICATION = new Guid("407cce11-fb9e-4480-9c00-8553d13d2b1a");
        public static Guid TG_EQUIPMENT = new Guid("fcfa9588-1ea9-4715-ba7d-2302746ae4f1");
        public static Guid TG_DATUM = new Guid("f912685a-0a80-46f4-af43-e39b88b020dc");
        public static Guid TG_CODES = new Guid("02bb098a-426c-4318-81d3-98c01edf9e4e");
        public static Guid TG_CROSSSECTIONSTEMPLATES = new Guid("97880413-156b-4398-965a-d269ec52819d");
        public static Guid TG_USERSERVICENOTE =  new Guid("f7b25853-5f86-4dde-baf1-324d1c9834fb");
        public static Guid TG_FREECREATION = new Guid("c46fae2c-1ab9-4244-aef9-75086db1d466");
        public static Guid TG_JOINPOINTS = new Guid("8d26e491-188e-4496-8b7f-cbb36d8fcf47");
        /// <summary>
        /// The uppercase hex here parses to the same value a lowercase spelling would, because Guid
        /// parsing ignores letter case. Guid.ToString() returns lowercase, so comparing strings
        /// against this literal's text fails while comparing Guids succeeds.
        /// </summary>
        public static Guid TG_RENUMBER = new Guid("6D272DCC-D894-46D3-9A11-3F4E378F641C");
        public static Guid TG_SAVEASHORIZONTALALIGNMENT = new Guid("7891F5A6-9F2A-433A-B8E2-622492107979");

        //DTM
        public static Guid DTM_TRIANGULATE = new Guid("320939ce-6584-40b4-a2d3-1d758c59ea3d");
        /// <summary>
        /// Grouping lives only in the field names; the hex digits carry no group information, so
        /// code that must tell the DTM_PROCESS_ entries apart has to compare each full Guid.
        /// </summary>
        public static Guid DTM_PROCESS_MANDATORYLINES = new Guid("b2a98836-00ee-41ca-918d-07c708a8dcb0");
        public static Guid DTM_PROCESS_BREAKLINES = new Guid("a40bc55e-bc2d-403b-b089-30d9a848fa3c");
        public static Guid DTM_PROCESS_BOUNDARY = new Guid("cab8ab85-2ed2-4c28-afe5-4d607739203b");

        /// <summary>
        /// Nothing in the class checks that two fields hold different values. A new entry needs a
        /// freshly generated Guid so that ids such as DTM_SELECT_BREAKLINES and
        /// DTM_PROCESS_BREAKLINES stay distinct.
        /// </summary>
        public static Guid DTM_SELECT_MANDATORYLINES = new Guid("befdbe4e-0c53-4f6a-8ffb-763a89864edf");
        public static Guid DTM_SELECT_BREAKLINES = new Guid("bd539cc4-8b40-4a3e-9744-e3034f329bff");

        public static Guid VOLUME_2PLANES = new Guid("ab5d78a1-ac6c-462e-8f8a-fdf1ae0b89d9");
        public static Guid VOLUME_DTM_PLANE = new Guid("e7741d7a-7fe4-4bb2-b960-4b72ab6878bd");
        public static Guid VOLUME_2DTMS = new Guid("557ffe9d-5328-487f-8124-070b861b265b");

        /// <summary>
        /// DTMMERGE uses uppercase hex and lacks the underscore after the prefix that the DTM_
        /// fields use, so a search for the DTM_ prefix will not find it.
        /// </summary>
        public static Guid DTMMERGE = new Guid("6D01DB4D-9777-4FE0-A27C-93FD39360FF3");

        //Point
        public static Guid POINT_ELEVATION_DTM = new Guid("A60680EB-773C-4F73-9F81-45689C296F2F");

        //Georeference
        public static Guid GEOREF_PARCEL_CREATE = new Guid("a079f2f8-da52-4f37-ab54-ae5028d52117");
        public static Guid GEOREF_PARCEL_HIGHLIGHT = new Guid("b9623004-d9f6-4d08-b838-9fedd4bfc69b");
        public static Guid GEOREF_PARCEL_EDIT = new Guid("4f5192c8-663d-4413-954f-cd037cd46d5c");
        public static Guid GEOREF_PARCEL_DELETE = new Guid("7613529f-3c0d-4ef4-9d40-8327f91bae5e");

        public static Guid GEOREF_RENUMBERPOINTS = new Guid("a901185b-decb-4887-b962-10f02495fe32");
        public static Guid GEOREF_INSERT_SHEET = new Guid("f3d4f9de-af34-4eac-b846-b72a8c0df3bd");

        /// <summary>
        /// GEOREF_INSERT_AZIMUTH_DISTANCES and GEOREF_INSERT_AZIMUTH_DISTANCETABLE differ by only a
        /// few letters but hold unrelated values, so a mistyped field name still compiles and
        /// yields a different id.
        /// </summary>
        public static Guid GEOREF_INSERT_AZIMUTH_DISTANCES = new Guid("940399e8-5ba0-4c28-9bb3-575da1e4554d");
        public static Guid GEOREF_INSERT_AZIMUTH_DISTANCETABLE = new Guid("005952b0-842f-4fec-8126-b7b8787b0e68");
        public static Guid GEOREF_INSERT_ORIENTATION = new Guid("77752fe0-757e-4904-b50e-02507661fdbc");
        public static Guid GEOREF_INSERT_METESANDBOUNDS = new Guid("b162a674-5da4-4ae0-b964-10f97187a2f5");
        public static Guid GEOREF_INSERT_SHEET_DATA = new Guid("55a57329-04f5-4ba6-9b48-a0448f67dcd7");
        public static Guid GEOREF_INSERT_SHEET_CARTOGRAPHIC = new Guid("89edfcab-bf05-4cb4-8d40-11da04b42190");
        public static Guid GEOREF_INSERT_MONOGRAPH = new Guid("026505e7-5673-4d00-9945-7f77b04c66e8");

        public static Guid GEOREF_CREATE_ODSSHEET = new Guid("989de8c7-8a99-4f6e-9890-750ea69e2231");


        //Lotplan
        public static Guid LOTPLAN_CREATE = new Guid("11b6d318-429c-4813-b747-028696023961");
        /// <summary>
        /// The LOTPLAN_ and LOT_ groups both have CREATE, EDIT and DELETE entries with different
        /// values, so, for example, LOTPLAN_EDIT and LOT_EDIT never compare equal.
        /// </summary>
        public static Guid LOTPLAN_EDIT = new Guid("784dfaa7-b1f5-4c9a-9fa2-84fcafb39eb8");
        public static Guid LOTPLAN_DELETE = new Guid("fb9a9241-e786-4f22-be06-0c8c344ff2ec");
        //Lot
        public static Guid LOT_CREATE = new Guid("09cc364a-0423-4f18-8fdd-895fb3a5a03f");
        public static Guid LOT_EDIT = new Guid("dd6107b1-f6bf-4044-b4e8-5c81bedf358e");
        public static Guid LOT_DELETE = new Guid("fe918bd8-bb5c-4979-937c-44f6e70db8d8");
        /// <summary>
        /// LOT_METESANDBOUNDS and GEOREF_INSERT_METESANDBOUNDS share a name suffix but are separate
        /// values; code must pick the one for its group.
        /// </summary>
        public static Guid LOT_METESANDBOUNDS = new Guid("c77a40a0-a92a-45a4-ae2f-33f13f7fd35e");
        public static Guid LOT_SHEET = new Guid("a5d6ad0f-eafa-47f7-9228-bf3302ae53d1");
        public static Guid LOT_EXCLUSION = new Guid("518fb35f-aed5-43ac-8e38-90206cb075ca");

        /// <summary>
        /// The eleven LOT_DIVIDE_ entries form one family by name only; no enum or array lists
        /// them, so any list built from them must be updated by hand when an entry is added.
        /// </summary>
        public static Guid LOT_DIVIDE_BYAZIMUTH = new Guid("9c309060-ee5d-4059-bd9e-d0f999d7ea9f");
        public static Guid LOT_DIVIDE_BYPOINT = new Guid("1c187099-dfcb-467f-9c44-c051716957a5");
        public static Guid LOT_DIVIDE_BYPOINTAZIMUTH = new Guid("30d3b25e-5cef-425b-b2f7-83228a7424ff");
        public static Guid LOT_DIVIDE_BYPARALLEL = new Guid("03b32ab9-7476-40c8-90aa-6439fcb126ae");
        public static Guid LOT_DIVIDE_BYPARALLELDISTANCE = new Guid("d9073ba9-94dd-42d4-b6bf-951e0a17c259");
        public static Guid LOT_DIVIDE_BYDISTANCES_AZIMUTH = new Guid("509f068a-c8b6-4cbe-a19a-057b1f470083");
        public static Guid LOT_DIVIDE_BYDISTANCES_PARALLEL = new Guid("8b639437-2e19-4ef2-937a-da1fd4732678");
        public static Guid LOT_DIVIDE_BYDISTANCES_PERPENDICULAR = new Guid("b98307fe-03c6-4239-9517-f4292ed356db");
        public static Guid LOT_DIVIDE_BYAREAS_AZIMUTH = new Guid("3be9bb15-7dfe-40d0-b288-e9e2fbf02be4");
        public static Guid LOT_DIVIDE_BYAREAS_PARALLEL = new Guid("4e732714-c37d-4712-b9ec-d511cd2f8b76");
        public static Guid LOT_DIVIDE_BYAREAS_PERPENDICULAR = new Guid("89c07cee-d794-4c86-abee-2342c48ec04b");

        //Elements
        public static Guid ELEM_CREATE_POINT = new Guid("e3e3f52a-781e-4ea6-a935-9a37076de753");
        public static Guid ELEM_CREATE_RAMP = new Guid("11e4e56c-6f2f-4e71-bf1b-5da5b60e9094");
        public static Guid ELEM_CREATE_SHEET = new Guid("64675522-f4a8-48c7-85ad-9fa2c9e57933");
        public static Guid ELEM_CREATE_TABLE = new Guid("32e2162b-840f-45f0-929a-d8bee6c2b39b");
        public static Guid ELEM_CREATE_GRAPHICSCALE = new Guid("0095c0f2-97c8-41f2-905f-4a4c38e46937");

        //Geometry.COGO
        public static Guid GEOM_COGO_PERPENDICULAR = new Guid("dda703ed-16be-4a0a-8008-596aa5774b7a");
        public static Guid GEOM_COGO_TANGENT = new Guid("254ff798-11c8-48e7-b635-9cfc7b5461ea");
        public static Guid GEOM_COGO_LOC_BAH = new Guid("3d071654-4e23-487e-9a66-7a8a8aacb497");
        public static Guid GEOM_COGO_LOC_AZIMUTH = new Guid("2450fb12-ec4f-4643-b78b-9b67cbc3aff8");
        public static Guid GEOM_COGO_LOC_DELTAS = new Guid("4800db10-fd4a-4252-9198-e3958e082e07");
        public static Guid GEOM_COGO_DIVIDE_PARTS = new Guid("76134dd4-dc17-4a67-8aec-0a93a4103cba");
        public static Guid GEOM_COGO_DIVIDE_BYDIST = new Guid("d67e551e-0a2b-4863-98e5-f2d0b8c5c2fa");
        public static Guid GEOM_COGO_BIND = new Guid("c57a0d51-a038-41cc-a17e-807a0aa73cf6");
        public static Guid GEOM_COGO_ADJUST_LINEAR = new Guid("eb55c955-4034-4b31-aac8-7137cf2d76be");
        public static Guid GEOM_COGO_ADJUST_ANGULAR = new Guid("1c05d81c-d5f8-414c-af73-cc739b7cdc12");
        public static Guid GEOM_COGO_DIMENSION = new Guid("B60888E1-A7A3-47FA-90B2-163A95CE6211");

        //Geometry.Curve Fitting
        public static Guid GEOM_COGO_CURVEFITTING_SPCIRCSP = new Guid("60ac7cff-fcb9-406c-9134-e228754c209b");
        /// <summary>
        /// Names in this group differ only by the letter sequence after CURVEFITTING_, such as
        /// SPCIRCSP against CIRCSPCIRC, and each sequence has its own unrelated value, so a
        /// near-miss name selects a different id.
        /// </summary>
        public static Guid GEOM_COGO_CURVEFITTING_SPCIRCCIRCSP = new Guid("3a7e1e5c-2884-4bbe-a384-458efe6496a4");
        public static Guid GEOM_COGO_CURVEFITTING_SPCSP = new Guid("ae66b697-4194-4841-b2f3-b8cc325080d7");
        public static Guid GEOM_COGO_CURVEFITTING_CIRCSPCIRC = new Guid("e9ab7c3c-0269-4a56-8616-3530a8f20e4c");
        public static Guid GEOM_COGO_CURVEFITTING_SPCIRCSPCIRCSP = new Guid("1e3f385b-7a34-4263-8677-9db77d0c24cc");
        public static Guid GEOM_COGO_CURVEFITTING_SP = new Guid("e7e96e9d-4a23-4b3b-b30c-5b5c459d9dec");
        public static Guid GEOM_COGO_CURVEFITTING_SPSTART = new Guid("0cb44d79-307a-4c9f-adb1-3fe0793922c1");
        public static Guid GEOM_COGO_CURVEFITTING_SPEND = new Guid("64f21714-9410-47d9-9872-681576f407d5");
        public static Guid GEOM_COGO_CURVEFITTING_CIRCCIRC = new Guid("0d694ccd-9448-435d-a1b4-514436ea2ce6");

        //Geometry.Curve
        public static Guid GEOM_COGO_CONTINUITY_REVERSE = new Guid("7f7f06d4-5aff-481a-a9a5-1d3719eaa592");
        public static Guid GEOM_COGO_CONTINUITY_CONTINUITY = new Guid("bc856744-c472-4a76-9784-90217857291d");

        public static Guid DRAWING_SETSTYLE_ALL = new Guid("23ac5ced-b1f6-4963-94da-7e4f7fa465f6");
        public static Guid DRAWING_SYMBOLS = new Guid("a7625484-3459-4127-94a9-f5e705b68cb7");


        //Settings
        public static Guid SETTINGS_APPLICATION = new Guid("0da19f9d-0fc1-4a8a-a873-6f6f29a83b9a");
        /// <summary>
        /// SETTINGS_APP_ and SETTINGS_PROJ_ have parallel suffixes (ROAD, DRAWING, GRAPHICVIEW,
        /// GEOREFERENCE, DTM, REPORT, SAVE, LOAD), yet every pair holds different values, so a
        /// SETTINGS_APP_ id never matches its SETTINGS_PROJ_ counterpart.
        /// </summary>
        public static Guid SETTINGS_APP_ROAD = new Guid("78914ba4-b7aa-452c-9a91-651c1fcb2149");
        /// <summary>
        /// SURVEYING here is spelled differently from SURVEY in SETTINGS_PROJ_SURVEY, so code that
        /// pairs the two groups by suffix must handle this pair by hand.
        /// </summary>
        public static Guid SETTINGS_APP_SURVEYING = new Guid("20796a00-3b9c-48dd-9fda-a31c6af1b306");
        public static Guid SETTINGS_APP_DRAWING = new Guid("57e8e5e9-34be-461e-a889-ad682e2dc144");
        public static Guid SETTINGS_APP_GRAPHICVIEW = new Guid("e81dd473-8f32-4085-a46f-08ad528e8a17");
        public static Guid SETTINGS_APP_GEOREFERENCE = new Guid("bff8fdf9-a6de-4da1-b4c7-b2806ec5b1b2");
        public static Guid SETTINGS_APP_DTM = new Guid("ac81d9f0-569e-44ab-8012-5f241135f812");
        public static Guid SETTINGS_APP_REPORT = new Guid("1ea80460-ea5f-48ea-9791-403a9a2d393b");
        public static Guid SETTINGS_APP_SAVE = new Guid("85601d16-482e-4027-8ef9-3d42f37a2b9b");
        public static Guid SETTINGS_APP_LOAD = new Guid("ebbefe14-45e5-4fcc-a6c7-4e4f84939c3e");

        public static Guid SETTINGS_PROJECT = new Guid("648deb15-9fdc-4abe-94ef-289305bf44ba");
        public static Guid SETTINGS_PROJ_SURVEY = new Guid("d85a8f89-af2a-4461-a657-02f3fc598ad9");
        public static Guid SETTINGS_PROJ_ROAD = new Guid("0f34d82b-b98d-474d-aa05-f1b4ac7f21b0");
        public static Guid SETTINGS_PROJ_DRAWING = new Guid("9f686a23-0b22-4d54-bc75-6b3a4b1ef0a5");
        public static Guid SETTINGS_PROJ_GRAPHICVIEW = new Guid("ac233e78-8f28-4dc5-9f5f-655afa110669");
        public static Guid SETTINGS_PROJ_GEOREFERENCE = new Guid("57fd74c8-32f2-4860-bf9a-9207364daa19");
        public static Guid SETTINGS_PROJ_DTM = new Guid("1f165108-9a6b-4bea-95f8-d90bbef84fae");
        public static Guid SETTINGS_PROJ_REPORT = new Guid("72b05d80-2dfc-404e-a2b3-bf382110601d");
        public static Guid SETTINGS_PROJ_SAVE = new Guid("2d242229-bc82-4645-a92e-b001c755b431");
        /// <summary>
        /// SETTINGS_PROJ_LOAD ends the settings entries, and CREATETGPOINTSFILE below stands alone
        /// under its own heading, unrelated by value to any group.
        /// </summary>
        public static Guid SETTINGS_PROJ_LOAD = new Guid("cca41d6f-e979-4642-aa00-72fc888b558f");

        //Others
        public static Guid CREATETGPOINTSFILE = new Guid("403091b9-6632-4370-993b-110a2e276454");
    }
}
