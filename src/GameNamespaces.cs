// The game's own namespaces that some scripts import; nothing in them is used yet.
namespace GameDefine { }
namespace DataCenter { }
namespace ExternDefine { }
namespace ExtendMethods { }
namespace CharacterStoryGame { }
