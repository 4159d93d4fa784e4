namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет запрос на инициализацию накопительных схем электропитания приложения и, при необходимости, установки схемы QCUSER системной накопительной схемой.
    /// </summary>
    public class InitializeQcCustomPowerPlanRequest
    {
        /// <summary>
        /// Признак, что накопительная схема QCUSER должна быть установлена в качестве системной схемы.
        /// </summary>
        public bool InitializeSystemPowerPlan { get; private set; }

        /// <summary>
        /// Признак, что выполнение команды должно прерваться после окончания инициализации без изменения системной накопительной схемы.
        /// </summary>
        public bool InitializeOnly { get; private set; }

        /// <summary>
        /// Конструктор класса <see cref="InitializeQcCustomPowerPlanRequest"/>.
        /// </summary>
        /// <param name="initializeSystemPowerPlan">Признак, что накопительная схема QCUSER должна быть установлена в качестве системной схемы.</param>
        /// <param name="initializeOnly">Признак, что выполнение команды должно прерваться после окончания инициализации без изменения системной накопительной схемы.</param>
        public InitializeQcCustomPowerPlanRequest(bool initializeSystemPowerPlan, bool initializeOnly)
        {
            // Both flags are fixed here for the life of the request, since their setters are
            // private. Nothing stops both from being true at once, so this class does not settle
            // what that combination means.
            InitializeSystemPowerPlan = initializeSystemPowerPlan;
            InitializeOnly = initializeOnly;
        }
    }
}
