using MelneZo.CommonTypes;
using System;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос клонирования и установки в качестве активной накопительной схемы электропитания.
    /// </summary>
    public class CloneAndInstallSchemeResponse : Response
    {
        /// <summary>
        /// Идентификатор скопированной схемы электропитания.
        /// </summary>
        public Guid SchemeId { get; set; }
    }
}
