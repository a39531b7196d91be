/*
 * Base for device objects whose id and name are set once by a subclass constructor and are
 * read-only afterwards.
 */
namespace RAASADMobile.PortableDevice
{
    public abstract class PortableDeviceObject
    {
        protected PortableDeviceObject(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }
}
