// Stand-in for the hardware library (Processor.Management): what part of the processor a sensor describes.
using System;

namespace Processor.Management.Model.Sensors
{
    // Package: the whole processor. Core: one core. Performance / Efficiency: the group of P-cores / E-cores.
    // EfficientCluster: marks a single core that is an E-core. Each other spelling aliases one of these.
    [Flags]
    public enum SensorAttributeType
    {
        None = 0,
        Package = 1,
        CpuGeneral = Package,
        System = Package,
        TotalAverage = Package,
        Load_Total = Package,
        Clock_Effective = Package,
        Core = 2,
        CpuCore = Core,
        LogicalProcessor = Core,
        CoreIndividual = Core,
        Performance = 4,
        PCore = Performance,
        CpuPerfCore = Performance,
        Load_PCore = Performance,
        Clock_PCore = Performance,
        Efficiency = 8,
        ECore = Efficiency,
        Efficient = Efficiency,
        CpuEfficientCore = Efficiency,
        Load_ECoreCpuModule = Efficiency,
        Clock_ECoreCpuModule = Efficiency,
        EfficientCluster = 16,
        CpuEfficientCluster = EfficientCluster,
        SoC = 32,
        CoreAverage = 64,
    }
}
