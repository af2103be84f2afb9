/// <summary>
/// Supplies the C++ header text emitted when events are converted with a helper class.
/// </summary>
static class HelperClassesCSharpToCPlus
{
    public static string EventSimulationClassName { get { return "QuillonEvent"; } }
    public static string EventSimulationClassFileName { get { return "quillon_event.h"; } }
    /// <summary>
    /// The class name is spliced into the template, so renaming EventSimulationClassName changes
    /// the generated class too.
    /// </summary>
    public static string EventSimulationClassText
    {
        get
        {
            // In the generated class, a named listener is added only if its name is absent, so a
            // duplicate name keeps the first handler. Anonymous listeners are never deduplicated.
            // listeners() returns named ones first, in unordered_map order, then anonymous ones in
            // insertion order.
            return
@"//----------------------------------------------------------------------------------------
//	Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + @" LorriVik, Inc.
//	This class can be used by anyone provided that the copyright notice remains intact.
//
//	This class is used to convert C# events to C++.
//----------------------------------------------------------------------------------------
#include <string>
#include <unordered_map>
#include <vector>
#include <functional>

template<typename T>
class " + EventSimulationClassName + @" final
{
private:
	std::unordered_map<std::wstring, T> namedListeners;
public:
	void addListener(const std::wstring &methodName, T namedEventHandlerMethod)
	{
		if (namedListeners.find(methodName) == namedListeners.end())
			namedListeners[methodName] = namedEventHandlerMethod;
	}
	void removeListener(const std::wstring &methodName)
	{
		if (namedListeners.find(methodName) != namedListeners.end())
			namedListeners.erase(methodName);
	}

private:
	std::vector<T> anonymousListeners;
public:
	void addListener(T unnamedEventHandlerMethod)
	{
		anonymousListeners.push_back(unnamedEventHandlerMethod);
	}

	std::vector<T> listeners()
	{
		std::vector<T> allListeners;
		for (auto listener : namedListeners)
		{
			allListeners.push_back(listener.second);
		}
		allListeners.insert(allListeners.end(), anonymousListeners.begin(), anonymousListeners.end());
		return allListeners;
	}
};";
        }
    }
}
