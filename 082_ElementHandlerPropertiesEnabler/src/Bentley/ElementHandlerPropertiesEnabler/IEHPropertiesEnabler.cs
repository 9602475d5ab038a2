using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;

namespace Bentley.ElementHandlerPropertiesEnabler
{
}
