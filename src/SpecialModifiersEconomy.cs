/*
 * Binds the economy modifier holder and context types to their stored database path through the
 * shared generic base.
 */
using UnityEngine;
using Zallelia.IO;
using Zallelia.Geometry;

/// <summary>
/// Изменяющиеся в организации параметры
/// </summary>
public class SpecialModifiersEconomy : BaseSpecialModifiers<SpecialModifiersEconomy, SpecialModifiersEconomyHolder, SpecialModifiersEconomyContext> {
	protected override string DbPath { get { return "Database/System/SpecialModifiersEconomyStorage"; } }
}
