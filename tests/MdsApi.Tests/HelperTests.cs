/*
 * Checks two helpers on one small nested message. The first is SafeMessage, whose indexers walk
 * folders and items without null checks and give defaults where a part is missing. The second is
 * the indented text dump that PrintMessage writes.
 */
using System;
using System.IO;
using MdsApi;
using MdsApiHelper;
using Xunit;

namespace MdsApi.Tests
{
	public class HelperTests
	{
		/// <summary>
		/// Builds a Header holding RequestID 5 and a child Symbol folder holding UniqueSymbolName
		/// ABC.
		/// </summary>
		static IMessage Nested()
		{
			IMessage msg = IMessage.New();
			IMessageFolder header = msg.CreateFolder( MessageFolderName.Header );
			header.AddItem( IMessageItem.New( FID.RequestID, 5 ) );
			header.CreateChild( MessageFolderName.Symbol ).AddItem( IMessageItem.New( FID.UniqueSymbolName, "ABC" ) );
			return msg;
		}

		[Fact]
		public void SafeMessageReadsPresentAndMissingParts()
		{
			SafeMessage safe = new SafeMessage( Nested() );

			Assert.True( safe[MessageFolderName.Header][FID.RequestID].Exist() );
			Assert.Equal( 5, safe[MessageFolderName.Header][FID.RequestID].AsInteger( 9 ) );
			Assert.Equal( "ABC", safe[MessageFolderName.Header][MessageFolderName.Symbol][FID.UniqueSymbolName].AsString() );

			// The header has no LoginID, so the item reports missing and undefined. It gives the
			// passed default, or 0 or an empty string when none is passed.
			ISafeMessageItem missingItem = safe[MessageFolderName.Header][FID.LoginID];
			Assert.False( missingItem.Exist() );
			Assert.True( missingItem.IsUndefined() );
			Assert.Equal( 9, missingItem.AsInteger( 9 ) );
			Assert.Equal( 0, missingItem.AsInteger() );
			Assert.Equal( "", missingItem.AsString() );

			// A missing folder yields empty iterators and can still be indexed deeper, down to a
			// default. A SafeMessage over null behaves the same.
			Assert.False( safe[MessageFolderName.Error].IsValidFolder() );
			Assert.False( safe[MessageFolderName.Error].GetItems().Fetch() );
			Assert.False( safe[MessageFolderName.Error].GetFolders( MessageFolderName.All ).Fetch() );
			Assert.Equal( "x", safe[MessageFolderName.Error][MessageFolderName.Symbol][FID.Description].AsString( "x" ) );
			Assert.Equal( 3, safe[MessageFolderName.Header][MessageFolderName.Error][MessageFolderName.Symbol][FID.RequestID].AsInteger( 3 ) );
			Assert.False( new SafeMessage( null )[MessageFolderName.Header][FID.RequestID].Exist() );

			// A folder built with a fallback item returns it for missing items, and also one level
			// down under a missing folder. Two missing levels down, the plain default 0 comes back
			// instead.
			SafeMessageItem fallback = new SafeMessageItem();
			fallback.SetInteger( 42 );
			SafeMessageFolder header = new SafeMessageFolder( Nested().GetFolder( MessageFolderName.Header ), fallback );
			Assert.Equal( 42, header[FID.LoginID].AsInteger() );
			Assert.Equal( 42, header[MessageFolderName.Error][FID.LoginID].AsInteger() );
			Assert.Equal( 0, header[MessageFolderName.Error][MessageFolderName.Symbol][FID.LoginID].AsInteger() );
		}

		[Fact]
		public void PrintMessageDumpsNestedFolders()
		{
			StringWriter writer = new StringWriter();
			DebuggingHelper.PrintMessage( writer, Nested() );

			// Each level indents by two more spaces. A folder line shows its name and a number in
			// parentheses, and an item line shows type, name and value. The final newline leaves
			// an empty last string after the split.
			Assert.Equal( new[] {
				"* Message *",
				"  Folder [Header](2)",
				"    - Item <Int32> [RequestID] -> 5",
				"    Folder [Symbol](7)",
				"      - Item <String> [UniqueSymbolName] -> ABC",
				"* -- ",
				""
			}, writer.ToString().Split( Environment.NewLine ) );

			writer = new StringWriter();
			// A null message prints one line and no dump.
			DebuggingHelper.PrintMessage( writer, null );
			Assert.Equal( "PrintMessage - null pointer passed instead of message object" + Environment.NewLine, writer.ToString() );
		}
	}
}
