/// <summary>
/// Ties a station carriage's model, view and context together through the base controller.
/// </summary>
public class StationCarriageController : BaseController<Carriage, StationCarriageView, CarriageContext>
{
}
