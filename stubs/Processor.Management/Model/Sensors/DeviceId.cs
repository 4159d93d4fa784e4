// Stand-in for the hardware library (Processor.Management): the identity of one sensor (hardware, kind, index), usable as a key.
using System;

namespace Processor.Management.Model.Sensors
{
    public struct DeviceId : IEquatable<DeviceId>
    {
        private readonly string _path;

        public DeviceId(string path)
        {
            _path = path ?? string.Empty;
        }

        public bool Equals(DeviceId other)
        {
            return string.Equals(_path ?? string.Empty, other._path ?? string.Empty, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is DeviceId other && Equals(other);
        }

        public override int GetHashCode()
        {
            return (_path ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return _path ?? string.Empty;
        }

        public static bool operator ==(DeviceId left, DeviceId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DeviceId left, DeviceId right)
        {
            return !left.Equals(right);
        }
    }
}
