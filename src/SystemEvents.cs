/// <summary>
/// Base for system events; EventSetLang makes LocalizationStaticText translate its text again.
/// </summary>
public class SystemEvents : GameEvent { }

public class EventSetLang : SystemEvents { }
