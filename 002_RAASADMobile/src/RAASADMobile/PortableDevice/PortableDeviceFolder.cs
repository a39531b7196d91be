/*
 * A device folder node: passes id and name to the base and starts with an empty Files list of
 * child PortableDeviceObject entries.
 */
using System.Collections.Generic;

namespace RAASADMobile.PortableDevice
{
    public class PortableDeviceFolder : PortableDeviceObject
    {
        public PortableDeviceFolder(string id, string name)
            : base(id, name)
        {
            Files = new List<PortableDeviceObject>();
        }

        public IList<PortableDeviceObject> Files { get; set; }
    }
}
