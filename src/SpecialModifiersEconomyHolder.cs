/*
 * Serializable holder bound to the economy context type, with no members of its own.
 */
using System;

[Serializable]
public class SpecialModifiersEconomyHolder : BaseSpecialModifiersContextHolder<SpecialModifiersEconomyContext> {
}
