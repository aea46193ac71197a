/*
 * Writes a readable dump of a message tree to any TextWriter: each top-level folder and,
 * recursively, its items and subfolders, indented two more spaces per level. A null message prints
 * a one-line notice instead of throwing.
 */
using System;
using System.IO;
using MdsApi;

namespace MdsApiHelper
{
	public class DebuggingHelper
	{
		static public void PrintMessage(TextWriter writer, IMessage message)
		{
			if (message == null)
			{
				writer.WriteLine("PrintMessage - null pointer passed instead of message object");
				return;
			}
            
			writer.WriteLine("* Message *");
			IMessageFolderIterator folderIt = message.GetFolders();
			while( folderIt.Fetch() )
				PrintFolder(writer, "  ", folderIt.Value);

			writer.WriteLine("* -- ");
		}

		/// <summary>
		/// Items print before subfolders. The folder line shows the enum name and its numeric
		/// value, and children use the prefix widened by two spaces, so a top-level folder's items
		/// start with four spaces.
		/// </summary>
		static private void PrintFolder(TextWriter writer, string prefix, IMessageFolder value)
		{
			string childPrefix = "  " + prefix;
			writer.WriteLine("{0}Folder [{1}]({2})", prefix, value.Name.ToString(), (int) value.Name);
			
			IMessageItemIterator itemIt = value.GetItems();
			while( itemIt.Fetch() )
			{
				PrintItem(writer, childPrefix, itemIt.Value);
			}

			IMessageFolderIterator folderIt = value.GetFolders();
			while( folderIt.Fetch() )
			{
				PrintFolder( writer, childPrefix, folderIt.Value);
			}
		}

		static private void PrintItem(TextWriter writer, string prefix, IMessageItem item)
		{
			writer.WriteLine("{0}- Item <{1}> [{2}] -> {3}", prefix, item.Type, item.Id, item.AsString());
		}
	}
}
