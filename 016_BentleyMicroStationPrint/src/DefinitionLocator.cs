/*
 * Pairs a print definition with an integer index; the index starts at -1 but the constructor
 * always overwrites it.
 */
namespace Bentley.MicroStation.Print
    {

    internal class DefinitionLocator
        {
        public IPrintDefinition m_definition;
        public int m_index = -1;
        public DefinitionLocator(int index, IPrintDefinition definition)
            {
            m_index = index;
            m_definition = definition;
            }
        }

    }
