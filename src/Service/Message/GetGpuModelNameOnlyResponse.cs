using MelneZo.CommonTypes;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос с данными о наименовании модели установленной ВК.
    /// </summary>
    internal class GetGpuModelNameOnlyResponse : Response
    {
        /// <summary>
        /// Возвращает или устанавливает наименование модели установленной ВК.
        /// </summary>
        public string Name { get; set; }

        public GetGpuModelNameOnlyResponse()
        {
            // Starts as an empty string, not null, so a response whose name is never set still
            // reads as text.
            this.Name = string.Empty;
        }
    }
}
