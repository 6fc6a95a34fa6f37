/// <summary>
/// The model of a carriage slider, made from a CarriageSliderContext.
/// </summary>
public class CarriageSlider
{
}
