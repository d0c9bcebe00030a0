// Namespaces that files import before anything in them is needed.
namespace Valbeto.Evolution.Extensibility.Api.Version1 { }
namespace Valbeto.Evolution.Extensibility.Rest.Version2 { }
namespace Valbeto.Evolution.Extensibility.Storage.Version1 { }
namespace Valbeto.Evolution.Utility { }
namespace Valbeto.Evolution.Urls { }
namespace Valbeto.Evolution.Extensibility.Api.Entities.Version1 { }
namespace Valbeto.Evolution.Extensibility.UI.Version1 { }
namespace Valbeto.Evolution.Specialized { }
namespace Valbeto.Evolution.UrlBuilding { }
