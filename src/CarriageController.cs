/// <summary>
/// Ties a carriage's model, view and context together through the base controller.
/// </summary>
public class CarriageController : BaseController<Carriage, CarriageView, CarriageContext>
{
}
