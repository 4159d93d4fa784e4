// Stand-in for the hardware library (Processor.Management): one simulated NVIDIA graphics card whose sensors follow this machine's CPU activity (/proc/stat) and time.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;

namespace Processor.Management.Graphics
{
    public class SimulatedGpu : HardwareDevice
    {
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private readonly Sensor _temperature;
        private readonly Sensor _hotSpot;
        private readonly Sensor _power;
        private readonly Sensor _coreClock;
        private readonly Sensor _memoryClock;
        private readonly Sensor _coreLoad;
        private readonly Sensor _frameBufferLoad;
        private readonly Sensor _videoEngineLoad;
        private readonly Sensor _memoryLoad;
        private ulong _previousTotal;
        private ulong _previousIdle;
        private double _coreTemperature = 30;
        private TimeSpan _lastInvalidate;

        public SimulatedGpu(int index) : base(HardwareType.GpuNvidia, "NVIDIA GeForce RTX 3060", index)
        {
            _temperature = AddSensor(SensorType.Temperature, SensorAttributeType.None, 0, "GPU Core");
            _hotSpot = AddSensor(SensorType.Temperature, SensorAttributeType.None, 1, "GPU Hot Spot");
            _power = AddSensor(SensorType.Power, SensorAttributeType.None, 0, "GPU Power");
            // The library reports the card's clocks in kHz.
            _coreClock = AddSensor(SensorType.Clock, SensorAttributeType.None, 0, "GPU Core");
            _coreClock.DisplayDivisor = 1000;
            _memoryClock = AddSensor(SensorType.Clock, SensorAttributeType.None, 1, "GPU Memory");
            _memoryClock.DisplayDivisor = 1000;
            _coreLoad = AddSensor(SensorType.Load, SensorAttributeType.None, 0, "GPU Core");
            _frameBufferLoad = AddSensor(SensorType.Load, SensorAttributeType.None, 1, "GPU Frame Buffer");
            _videoEngineLoad = AddSensor(SensorType.Load, SensorAttributeType.None, 2, "GPU Video Engine");
            _memoryLoad = AddSensor(SensorType.Load, SensorAttributeType.None, 3, "GPU Memory");
            Invalidate();
        }

        public override void Invalidate()
        {
            TimeSpan now = Clock.Elapsed;
            double seconds = Math.Max(0.05, (now - _lastInvalidate).TotalSeconds);
            _lastInvalidate = now;
            double wave = (1 + Math.Sin(now.TotalSeconds * 2 * Math.PI / 90)) / 2;
            double core = Math.Min(100, 3 + 0.7 * ReadCpuBusyPercent() + 20 * wave);
            _coreTemperature += (30 + 45 * core / 100 - _coreTemperature) * (1 - Math.Exp(-seconds / 10));

            _coreLoad.Update((float)core);
            _frameBufferLoad.Update((float)(core * 0.6));
            _videoEngineLoad.Update((float)(12 * wave));
            _memoryLoad.Update((float)(18 + 0.3 * core));
            _coreClock.Update((float)(1000 * (210 + (1900 - 210) * core / 100)));
            _memoryClock.Update((float)(1000 * (405 + (7000 - 405) * Math.Min(1, core / 30))));
            _power.Update((float)(14 + 156 * core / 100));
            _temperature.Update((float)_coreTemperature);
            _hotSpot.Update((float)(_coreTemperature + 8 + 4 * core / 100));
        }

        public void Close()
        {
            Sensors.ForEach(s => ((Sensor)s).Update(null));
        }

        // Busy share of all CPUs since the previous call, from the "cpu" line of /proc/stat.
        private double ReadCpuBusyPercent()
        {
            try
            {
                string line = File.ReadLines("/proc/stat").First();
                ulong[] values = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(8)
                    .Select(v => ulong.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                ulong total = values.Aggregate(0UL, (a, b) => a + b);
                ulong idle = values[3] + values[4];
                double busy = total > _previousTotal ? 100.0 * (1 - (double)(idle - Math.Min(idle, _previousIdle)) / (total - _previousTotal)) : 0;
                _previousTotal = total;
                _previousIdle = idle;
                return Math.Max(0, Math.Min(100, busy));
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
