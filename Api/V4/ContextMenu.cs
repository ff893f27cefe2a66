/*
 * Wraps a Windows Forms context menu strip and the application's menu event for API callers.
 * MenuEventArgs converts everything once in its constructor: it maps the menu id, wraps the strip
 * and wraps the target. After that it only hands out the stored values. AddCommand changes the
 * underlying strip on the main thread.
 */
using System;
using System.Windows.Forms;
using OblaLio.Geometry;

namespace OblaLio.Api.V4
{
   public class ContextMenu : RemoteObject
   {
      private readonly System.Windows.Forms.ContextMenuStrip subject;

      internal ContextMenu(System.Windows.Forms.ContextMenuStrip subject)
      {
         this.subject = subject;
      }

      public void AddCommand(Command command)
      {
         Argument.ObjectIsNotNull("command", command);

         // AddCommand rejects a null command first. The strip is only touched inside the delegate,
         // which Execute runs on the main thread, the thread Windows Forms controls need. Both the
         // separator and the item target position 0, with the separator added first.
         Execute(Access.PermittedWrite, UseThread.Main,
            delegate
            {
               OblaLio.UICommands.UICommandHelper.AddMenuSeparator(subject, 0);
               OblaLio.UICommands.UICommandHelper.AddMenuItem(subject, 0, command.Name);
            });
      }
   }

   [Serializable]
   public class MenuEventArgs : EventArgs
   {
      private readonly MenuId menuId;
      private readonly ContextMenu contextMenu;
      private readonly IDocObject target;

      internal MenuEventArgs(OblaLio.MenuEventArgs subject)
      {
         menuId = GetMenuId(subject.MenuInfo.Id);
         contextMenu = new ContextMenu(subject.MenuInfo.ContextMenu);
         // A target that is not an IEvaluation reaches DocObjectGeneral.Wrap as null.
         target = DocObjectGeneral.Wrap(subject.Target as OblaLio.IEvaluation);
      }

      /// <summary>
      /// Any internal id not listed here maps to GraphicsWindow.
      /// </summary>
      private static MenuId GetMenuId(OblaLio.MenuId internalMenuId)
      {
         switch (internalMenuId)
         {
            case OblaLio.MenuId.Layer:
               return MenuId.Layer;
            case OblaLio.MenuId.Redline:
               return MenuId.Redline;
            case OblaLio.MenuId.Selection:
               return MenuId.Selection;
            case OblaLio.MenuId.StructureTree:
               return MenuId.StructureTree;
            case OblaLio.MenuId.Groups:
               return MenuId.Groups;
            case OblaLio.MenuId.Document:
               return MenuId.Document;
         }
         return MenuId.GraphicsWindow;
      }

      public MenuId MenuId
      {
         get
         {
            return menuId;
         }
      }

      public ContextMenu ContextMenu
      {
         get
         {
            return contextMenu;
         }
      }

      public IDocObject Target
      {
         get
         {
            return target;
         }
      }
   }
}
