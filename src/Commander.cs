using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Runs commands and keeps the executed ones in order; executing anything new discards the redo
/// list.
/// </summary>
public class Commander : IXTELIXSingleton<Commander>
{

    private List<AbstractCommand> mExecutedCommands;
    private List<AbstractCommand> mUndoneCommands;

    /// <summary>
    /// Both lists are created here, so commands must not be executed before Awake has run.
    /// </summary>
    private void Awake()
    {
        /*
         *  Initilize the lists of commands that have been executed and undone.
         */
         mExecutedCommands = new List<AbstractCommand>();
         mUndoneCommands = new List<AbstractCommand>();
    }


    /*
     *  Execute a command.
     */
     public void ExecuteCommand(AbstractCommand aCommand)
     {
         // When a command gets executed we no longer have the option to redo previously undone commands.
         mUndoneCommands.Clear();

         // Execute the command.
         aCommand.Execute();

         // Log the command that has been executed.
         mExecutedCommands.Add(aCommand);
     }


    /*
     * Execute a list of commands, their order in the list determines the execution order.
     */
     public void ExecuteCommandList(List<AbstractCommand> aCommands)
     {
         // Each command goes through ExecuteCommand, so the redo list is cleared once per entry
         // and an exception stops the remaining commands.
         aCommands.ForEach(obj =>
         {
             this.ExecuteCommand(obj);
         });
     }


    /*
     * Prepare for Garbage Collection by clearing the list of commands saved.
     */
     public void ClearCommands()
     {
         // Both histories go, so nothing can be undone or redone afterwards.
         mExecutedCommands.Clear();
         mUndoneCommands.Clear();
     }

     public IEnumerable<AbstractCommand> ExecutedCommands
     {
         // Read-only wrapper over the live list, so later executions show up through it without a
         // copy.
         get { return mExecutedCommands.AsReadOnly(); }
     }

}
