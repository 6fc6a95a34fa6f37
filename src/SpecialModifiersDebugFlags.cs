using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Флаги для вывода отладочной информации, которые не коммитятся в дев-ветку
/// </summary>
public class SpecialModifiersDebugFlags : BaseSpecialModifiers<SpecialModifiersDebugFlags, SpecialModifiersDebugFlagsHolder, SpecialModifiersDebugFlagsContext> {
		
	/// <summary>
	/// This is the asset path the flags are loaded from. Its suffix matches the summary: these
	/// flags are kept out of the dev branch.
	/// </summary>
	protected override string DbPath { get { return "Database/System/SpecialModifiersDebugFlags_DONT_COMMIT"; } }
	
}
