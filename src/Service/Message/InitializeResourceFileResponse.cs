using MelneZo.CommonTypes;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос сохранения файла данных.
    /// </summary>
    internal class InitializeResourceFileResponse : Response
    {
        /// <summary>
        /// Путь с именем файла.
        /// </summary>
        public string FilePath { get; set; }
    }
}
