// Runs the game in this process as `dotnet run --project host` does: a fresh start on a data folder
// of the test's own, the host's commands, and a restart that keeps the saved data.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Host;
using TemplateStory;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class GameRun : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "story-test-" + Guid.NewGuid().ToString("N"));
        public Session Session;

        /// <summary>A new run of the program on the same data folder; setUp acts before the first frame. Returns what the start printed.</summary>
        public string Start(Action setUp = null)
        {
            NewProcess();
            Session = new Session(DataPath, Path.Combine(DataPath, "log.txt"));
            setUp?.Invoke();
            return Session.Start();
        }

        /// <summary>The story book read as the main menu reads it (which also looks up its test button), in that language.</summary>
        public StoryBook LoadBook(string language = "_eng")
        {
            NewProcess();
            EngineHost.DataPath = DataPath;
            EngineHost.LogFile = null;
            new GameObject("TestON").transform.SetParent(new GameObject("MainMenu").transform);
            GameObject.Find("MainMenu").transform.SetParent(new GameObject("Canvas").transform);
            LanguageManager.chosenLanguage = language;
            GeneralGlobalVariables.SetStoryShop();
            return GlobalVariables.storyBook;
        }

        /// <summary>The engine and the game's static state as a new process has them.</summary>
        static void NewProcess()
        {
            EngineHost.Reset();
            foreach (Type type in typeof(GlobalVariables).Assembly.GetTypes().Concat(typeof(ZenvirixCMS).Assembly.GetTypes()))
                if (type.Namespace != "UnityEngine" && type.Namespace != "UnityEngine.SceneManagement" && !type.IsGenericTypeDefinition)
                    ResetStatics(type);
        }

        /// <summary>The commands one by one, as lines of standard input; returns all they printed.</summary>
        public string Do(params string[] commands)
        {
            var output = new StringBuilder();
            foreach (string command in commands) output.Append(Session.Run(command));
            return output.ToString();
        }

        /// <summary>The game's static state as a new process has it.</summary>
        static unsafe void ResetStatics(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
            // The type initializer's own code, run once more (reflection would not run it again).
            if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
