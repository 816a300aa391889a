// Stand-in for the Unity engine (not Unity's code): logging, time, random numbers, events,
// and the frame loop that calls each behaviour's Start and Update by name.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Debug {
		// Unity's console: standard error.
		public static void Log(object message) => System.Console.Error.WriteLine(message);
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static System.Random generator = new System.Random();

		// The maximum is excluded.
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public class Event {}

	public static class EngineLoop {
		// Runs one frame: Start once for each behaviour not yet started, then Update for each.
		// A behaviour added during the frame starts in the next one.
		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.scene) {
				foreach (Component c in g.components) {
					if (c is MonoBehaviour b) behaviours.Add(b);
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (!b.started) {
					b.started = true;
					call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours) call(b, "Update");
		}

		public static void ClearScene() {
			GameObject.scene.Clear();
		}

		static void call(MonoBehaviour behaviour, string methodName) {
			for (System.Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (m != null) {
					m.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
