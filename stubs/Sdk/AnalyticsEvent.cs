// Stand-in for the analytics SDK's event type: keeps the parameters it is given.
using System.Collections.Generic;

public class AnalyticsEvent
{
    public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    public void Parameter(string name, bool value) { parameters[name] = value; }
    public void Parameter(string name, int value) { parameters[name] = value; }
    public void Parameter(string name, float value) { parameters[name] = value; }
    public void Parameter(string name, double value) { parameters[name] = value; }
    public void Parameter(string name, string value) { parameters[name] = value; }
}
