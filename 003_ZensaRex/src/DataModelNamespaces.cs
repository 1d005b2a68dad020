// The game's data model namespaces, which some files import.
namespace ZensaRex.DataModel.Bespoke { }
namespace ZensaRex.DataModel.Enums { }
namespace ZensaRex.Timeline { }
namespace ZensaRex.Graph { }
