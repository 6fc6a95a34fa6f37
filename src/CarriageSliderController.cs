/*
 * Closes the generic BaseController over CarriageSlider, CarriageSliderView and
 * CarriageSliderContext and adds no members.
 */
using UnityEngine;

public class CarriageSliderController : BaseController<CarriageSlider, CarriageSliderView, CarriageSliderContext>
{ }
