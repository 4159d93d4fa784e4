using MelneZo.CommonTypes;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос сохранения файла данных.
    /// </summary>
    internal class CreateFileResourceResponse : Response
    {
        /// <summary>
        /// Путь к файлу с ресурсом.
        /// </summary>
        public string ResourceFilePath { get; set; }
    }
}
