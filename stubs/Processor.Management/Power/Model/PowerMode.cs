// Stand-in for the hardware library (Processor.Management): a Windows power mode (the slider overlay on the active scheme).
using System;

namespace Processor.Management.Power.Model
{
    public class PowerMode
    {
        public PowerMode(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            return obj is PowerMode other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
