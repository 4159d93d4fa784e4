using MelneZo.CommonTypes;
using DevExpress.Utils;
using System.IO;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос данных о настройке порядка и положения элементов утилиты.
    /// </summary>
    internal class GetDockPanelLayoutDataResponse : Response
    {
        /// <summary>
        /// Возвращает или устанавливает файлов конфигурации структуру расположения визуальных элементов утилиты.
        /// </summary>
        public Stream LayoutData { get; set; }
    }
}
