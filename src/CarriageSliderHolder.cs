/*
 * Closes the generic BaseHolder over CarriageSliderContext and adds no members of its own.
 */
using UnityEngine;

public class CarriagesliderHolder : BaseHolder<CarriageSliderContext>
{ }
