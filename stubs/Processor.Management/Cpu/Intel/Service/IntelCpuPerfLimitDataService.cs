// Stand-in for the hardware library (Processor.Management): Intel performance-limit reasons (MSR_PERF_LIMIT_REASONS) as sensors.
using System;
using System.Collections.Generic;
using System.Linq;
using MelneZo.CommonTypes;
using Processor.Management.Model.Sensors;
using static Processor.Management.Simulation.SimulatedProcessor;

namespace Processor.Management.Cpu.Intel.Service
{
    public class IntelCpuPerfLimitDataService
    {
        // Status bit of each reason in MSR_PERF_LIMIT_REASONS (its log bit is 16 higher).
        private static readonly Tuple<int, string>[] reasons =
        {
            Tuple.Create(0, "PROCHOT"),
            Tuple.Create(1, "Thermal"),
            Tuple.Create(4, "Residency State Regulation"),
            Tuple.Create(5, "Running Average Thermal Limit"),
            Tuple.Create(6, "VR Thermal Alert"),
            Tuple.Create(8, "Electrical Design Point"),
            Tuple.Create(10, "Package Power Limit PL1"),
            Tuple.Create(11, "Package Power Limit PL2"),
            Tuple.Create(12, "Max Turbo Limit"),
            Tuple.Create(13, "Turbo Transition Attenuation"),
        };

        public List<ISensor> Sensors { get; private set; }

        public Response InitializeSensors()
        {
            if (!IsMsrSupported(MSR_PERF_LIMIT_REASONS))
            {
                return new Response { Success = false, Message = "Performance limit reasons are not available." };
            }
            Sensors = reasons.Select((r, i) => (ISensor)new Sensor(null, SensorType.Throttling, SensorAttributeType.Package, i, r.Item2)).ToList();
            InvalidateSensors(false);
            return new Response { Success = true };
        }

        // clearLog: clear the sticky log bits after reading them, as a reader that polls does.
        public void InvalidateSensors(bool clearLog)
        {
            if (Sensors == null)
            {
                return;
            }
            ulong value = ReadMsr(MSR_PERF_LIMIT_REASONS, 0);
            foreach (Sensor sensor in Sensors.OfType<Sensor>())
            {
                int bit = reasons[sensor.Index].Item1;
                sensor.Update(Msr.Field(value, bit, 1) == 1 || Msr.Field(value, bit + 16, 1) == 1 ? 1 : 0);
            }
            if (clearLog)
            {
                WriteMsr(MSR_PERF_LIMIT_REASONS, value & 0xFFFF, -1);
            }
        }
    }
}
