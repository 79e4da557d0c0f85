// Stand-in for the Fungus story toolkit, a small working replacement written from the callers in
// src/: a Block runs its commands in order, a Flowchart runs blocks by name and holds string,
// boolean and integer variables, and While and End loop. Dialogs, characters and the stage are
// only the types the scripts name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandInfoAttribute : Attribute
    {
        public string CommandName { get; private set; }

        public CommandInfoAttribute(string _category, string _commandName, string _helpText, int _priority = 0)
        {
            // Only the command name is kept. Fungus also keeps the category, help text and
            // priority as properties.
            CommandName = _commandName;
        }
    }

    public class Command : MonoBehaviour
    {
        public int CommandIndex { get; set; }
        public int IndentLevel { get; set; }
        public Block ParentBlock { get; set; }

        public virtual void OnEnter() { Continue(); }

        public virtual void Continue() { Continue(CommandIndex + 1); }

        // Passes on to the command at that index; past the last one the block ends.
        public virtual void Continue(int _nextCommandIndex) { ParentBlock.CommandFinished(this, _nextCommandIndex); }

        public virtual string GetSummary() { return ""; }

        public virtual Color GetButtonColor() { return Color.white; }

        public virtual bool OpenBlock() { return false; }

        public virtual bool CloseBlock() { return false; }
    }

    public class Block : MonoBehaviour
    {
        public string BlockName = "New Block";
        public List<Command> CommandList = new List<Command>();

        Command activeCommand;
        bool inOnEnter;
        bool continued;
        int nextIndex;

        public bool IsExecuting() { return activeCommand != null; }

        public Flowchart GetFlowchart() { return GetComponent<Flowchart>(); }

        public void StartExecution()
        {
            // Indices, parents and indents are taken from the list as it stands.
            int indent = 0;
            for (int i = 0; i < CommandList.Count; i++)
            {
                var command = CommandList[i];
                if (command.CloseBlock()) indent = Math.Max(indent - 1, 0);
                command.CommandIndex = i;
                command.ParentBlock = this;
                command.IndentLevel = indent;
                if (command.OpenBlock()) indent++;
            }
            RunFrom(0);
        }

        internal void CommandFinished(Command _command, int _nextIndex)
        {
            if (_command != activeCommand) return;
            if (inOnEnter)
            {
                continued = true;
                nextIndex = _nextIndex;
            }
            else
            {
                RunFrom(_nextIndex);
            }
        }

        // A command that does not continue within OnEnter holds the block until it does.
        void RunFrom(int _index)
        {
            while (_index >= 0 && _index < CommandList.Count)
            {
                activeCommand = CommandList[_index];
                continued = false;
                inOnEnter = true;
                activeCommand.OnEnter();
                inOnEnter = false;
                if (!continued) return;
                _index = nextIndex;
            }
            activeCommand = null;
        }
    }

    public class Flowchart : MonoBehaviour
    {
        readonly Dictionary<string, string> stringVariables = new Dictionary<string, string>();
        readonly Dictionary<string, bool> booleanVariables = new Dictionary<string, bool>();
        readonly Dictionary<string, int> integerVariables = new Dictionary<string, int>();

        public string GetName() { return gameObject.name; }

        public bool ExecuteBlock(string _blockName)
        {
            foreach (var component in gameObject.components)
            {
                if (component is Block block && block.BlockName == _blockName)
                {
                    if (block.IsExecuting()) return false;
                    block.StartExecution();
                    return true;
                }
            }
            Debug.LogError("Block " + _blockName + " does not exist");
            return false;
        }

        public void SetStringVariable(string _key, string _value) { stringVariables[_key] = _value; }
        public string GetStringVariable(string _key) { return stringVariables.TryGetValue(_key, out var value) ? value : ""; }

        public void SetBooleanVariable(string _key, bool _value) { booleanVariables[_key] = _value; }
        public bool GetBooleanVariable(string _key) { return booleanVariables.TryGetValue(_key, out var value) && value; }

        public void SetIntegerVariable(string _key, int _value) { integerVariables[_key] = _value; }
        public int GetIntegerVariable(string _key) { return integerVariables.TryGetValue(_key, out var value) ? value : 0; }
    }

    public class BooleanVariable : MonoBehaviour
    {
        public bool Value;
    }

    [Serializable]
    public struct BooleanData
    {
        public BooleanVariable booleanRef;
        public bool booleanVal;

        public BooleanData(bool _value)
        {
            booleanRef = null;
            booleanVal = _value;
        }

        // Reads the linked variable when one is set, else its own value.
        public static explicit operator bool(BooleanData _data)
        {
            return _data.booleanRef == null ? _data.booleanVal : _data.booleanRef.Value;
        }
    }

    // Loops while its condition holds; the matching End sends it back here.
    public class While : Command
    {
        public BooleanData condition;

        public override void OnEnter()
        {
            if ((bool)condition)
            {
                Continue();
                return;
            }
            for (int i = CommandIndex + 1; i < ParentBlock.CommandList.Count; i++)
            {
                var command = ParentBlock.CommandList[i];
                if (command is End && command.IndentLevel == IndentLevel)
                {
                    Continue(i + 1);
                    return;
                }
            }
            Continue(ParentBlock.CommandList.Count);
        }

        public override bool OpenBlock() { return true; }
    }

    public class End : Command
    {
        public override void OnEnter()
        {
            for (int i = CommandIndex - 1; i >= 0; i--)
            {
                var command = ParentBlock.CommandList[i];
                if (command.IndentLevel == IndentLevel && command.OpenBlock())
                {
                    if (command is While)
                    {
                        Continue(i);
                        return;
                    }
                    break;
                }
            }
            Continue();
        }

        public override bool CloseBlock() { return true; }
    }

    public class MenuDialog : MonoBehaviour
    {
        readonly List<string> options = new List<string>();

        public int DisplayedOptionsCount { get { return options.Count; } }

        public bool AddOption(string _text)
        {
            options.Add(_text);
            // Always true here, with no limit on the number of options. Fungus returns false once
            // every option button is in use.
            return true;
        }

        public void Clear() { options.Clear(); }
    }

    public class SayDialog : MonoBehaviour { }

    public class Character : MonoBehaviour { }

    public class Stage : MonoBehaviour { }

    public class WriterAudio : MonoBehaviour { }

    public class SaveManager : MonoBehaviour
    {
        public static string CUSTOM_STORAGE_DIR = "";
    }
}
