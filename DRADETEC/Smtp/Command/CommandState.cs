/*
 * Holds a command list, trailing text and a current line; the second constructor reuses a script's
 * list and text and starts at the given state's integer value.
 */
using System.Collections;

namespace DRADETEC.Smtp.Command
{
	internal class CommandState
	{
		string AfterText;
		int CurrentLine;
		ArrayList Commands;

		public CommandState()
		{
			Commands = new ArrayList();
			AfterText = string.Empty;
		}

		public CommandState(CommandState Script,MailMessageState InitialState)
		{
			// The list reference is shared with Script rather than copied.
			Commands = Script.Commands;
			AfterText = Script.AfterText;
			CurrentLine = (int)InitialState;
		}

		class CommandArgument
		{
			public readonly int Position;
			public bool IsOptional;
			string Text;

			public CommandArgument(int Line)
			{
				Position = Line;
			}
		}
	}
}
