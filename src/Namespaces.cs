// Namespaces that the game's files name in their usings, with no missing type of their own.
namespace Zallelia.Common.Diagnostics.Storage { }
namespace Windows { }
namespace Zallelia.IO { }
namespace Zallelia.Geometry { }
namespace Core { }
namespace Kingmaker.Localization { }
