using System.Collections.Generic;
using SyveNor;

namespace HexViewer
{
    /// <summary>
    /// The data structures mapped onto streams, by structure set. The program defines none, so the
    /// set stays empty and the view paints no mapped areas.
    /// </summary>
    public class StructureMapper
    {
        private static readonly StructureMapper m_Instance = new StructureMapper();

        public static StructureMapper Instance
        {
            get { return m_Instance; }
        }

        private StructureMapper()
        {
        }

        public Dictionary<string, List<CompiledMappedStructure>> MappedStructures { get; } = new Dictionary<string, List<CompiledMappedStructure>>();
    }

    /// <summary>A structure and the addresses of the streams it is bound to.</summary>
    public class CompiledMappedStructure
    {
        public string Name { get; set; }

        /// <summary>True when the structure may be bound to an address by drag and drop.</summary>
        public bool Boundable { get; set; }

        public List<BoundLocation> BoundLocations { get; } = new List<BoundLocation>();
    }

    public class BoundLocation
    {
        public VeryGenericStream Stream { get; set; }

        public long BoundAddress { get; set; }

        public long Size { get; set; }
    }
}
