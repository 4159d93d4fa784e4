using MelneZo.CommonTypes;
using System;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос инициализации накопительных схем электропитания приложения и, при необходимости, установки схемы QCUSER системной накопительной схемой.
    /// </summary>
    public class InitializeCustomPowerPlanResponse : Response
    {
        /// <summary>
        /// Идентификатор накопительной схемы электропитания, установленной в качестве системной схемы после подготовки схемы QCUSER преднастроенными накопительными схемами электропитания .
        /// </summary>
        public Guid NewPowerPlanId { get; set; }

        /// <summary>
        /// Идентификатор накопительной схемы электропитания, бывшей установленной в качестве системной схемы до начала работы метода инициализации накопительных схем электропитания приложения.
        /// </summary>
        public Guid OldPowerPlanId { get; set; }
    }
}
