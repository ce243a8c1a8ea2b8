// Runs each test's body in its own copy of the game's assemblies, so that every test plays a new
// run of the game: the scripts keep static state (shared instances, the backdrop) for a whole run.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

public class Fresh : AssemblyLoadContext
{
	static readonly string[] Own = { "Tests", "Example", "Assembly-CSharp", "UnityEngine" };
	Fresh() : base(isCollectible: true) { }
	protected override Assembly Load(AssemblyName name)
	{
		return Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
	}

	/// <summary>Runs a lambda that captures nothing, in a fresh copy of the game.</summary>
	public static void Run(Action body)
	{
		Fresh context = new Fresh();
		try
		{
			Type type = context.LoadFromAssemblyName(typeof(Fresh).Assembly.GetName()).GetType(body.Method.DeclaringType.FullName);
			MethodInfo method = type.GetMethod(body.Method.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type, true), null);
		}
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		finally { context.Unload(); }
	}
}

/// <summary>The game as a player runs it: the example's host, its typed commands and what it printed.</summary>
public static class Play
{
	static StringWriter output;

	/// <summary>Starts the game and passes the splash to the main menu's first frame.</summary>
	public static void Start(bool links = false)
	{
		Engine.Out = output = new StringWriter();
		Game.Start(links);
		Do("frames 2");
	}

	/// <summary>Runs commands and gives what the game printed since the last call.</summary>
	public static string Do(params string[] commands)
	{
		foreach (string command in commands) Game.Do(command);
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	/// <summary>Loads a scene as the scripts do, at the end of a frame, and runs its first frame.</summary>
	public static string Open(string scene)
	{
		Application.LoadLevel(scene);
		return Do("frames 2");
	}

	public static Drawn Drawn(string name) { return Engine.Drawn.Find(d => d.name == name || d.text == name); }

	public static T Get<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }

	public static int Count(string text, string line) { return text.Split('\n').Count(l => l.TrimEnd() == line); }
}
