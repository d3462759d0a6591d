namespace PrivaTra
{
    using System.Collections;
    using System.Threading;
    using System.Windows.Forms;
    using Tekla.Structures.Model;
    using Tekla.Structures.Model.UI;
    using Tekla.Structures.Plugins;

    public partial class TeklaModelPlugin : PluginBase
    {
        #region Nested classes

        /// <summary>
        /// State shared by DefineInput and the two threads of the optional second pick: one thread
        /// picks the beam, the other watches the cancel key. Either way pickDone ends the wait.
        /// </summary>
        private class InputPickState
        {
            public TeklaModelPlugin plugin;
            public Picker picker;
            public ModelObject pickedObject;
            public volatile bool pickDone;
            public Thread pickThread;

            /// <summary>
            /// Picks the second beam. An interrupted pick leaves pickedObject null, so the beam is
            /// skipped.
            /// </summary>
            public void PickObject()
            {
                try
                {
                    this.pickedObject = this.picker.PickObject(Picker.PickObjectEnum.PICK_ONE_PART, this.plugin.Localization.GetText("SelectB2"));
                }
                catch
                {
                    this.pickedObject = null;
                }
                finally
                {
                    this.pickDone = true;
                }
            }

            /// <summary>
            /// Polls the Escape key while the pick runs. A press stops the pick thread and skips the
            /// second beam.
            /// </summary>
            public void WaitForCancelKey()
            {
                while (!this.pickDone)
                {
                    if ((GetAsyncKeyState(Keys.Escape) & 0x8000) != 0)
                    {
                        this.pickThread.Abort();
                        this.pickedObject = null;
                        this.pickDone = true;
                        return;
                    }

                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Holds the helper component that CreateBendComponent inserts on the beam, and selects it in
        /// the model view afterwards.
        /// </summary>
        private class ComponentSelector
        {
            public Beam beam;
            public TeklaModelPlugin plugin;
            public Component component;

            /// <summary>
            /// Selects the inserted component together with the components of the captured selection
            /// that carry its name and number.
            /// </summary>
            public void SelectNamedComponents()
            {
                ArrayList named = new ArrayList();
                named.Add(this.component);
                while (this.plugin.selectedObjects.MoveNext())
                {
                    Component selected = this.plugin.selectedObjects.Current as Component;
                    if (selected != null && selected.Name == this.component.Name && selected.Number == this.component.Number && selected.Identifier.ID != this.component.Identifier.ID)
                    {
                        named.Add(selected);
                    }
                }

                new ModelObjectSelector().Select(named);
            }
        }

        #endregion
    }
}
