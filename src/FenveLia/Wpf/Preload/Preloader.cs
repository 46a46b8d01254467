/*
 * Creates and discards one instance of each of several types, so their assemblies and static setup
 * load when Load is called.
 */
namespace FenveLia.Wpf.Preload {

  public static class Preloader {

    #region METHODS

    public static void Load() {
      // Discarding each result leaves only construction's side effects.
      _ = new Extensions.WpfStylesPreload();
      _ = new Styles.WpfStylesPreload();
      _ = new Controls.Preload();
      _ = new Common.Preload();
      _ = new Ac.WpfControls.IntegerUpDown();
      _ = new TreeListViewControl.TreeListViewCustom.TextChangedBehavior();
      _ = new HelpWindow.ToolTipModlessWindow.HelpItem();
      _ = new Microsoft.Xaml.Behaviors.Media.PlaySoundAction();
    }

    #endregion METHODS

  } // class

} // namespace
