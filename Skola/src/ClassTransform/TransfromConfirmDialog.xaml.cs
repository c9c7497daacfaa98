/*
 * A confirmation window whose OK state and error text are bindable properties worked out from the
 * team choice. When a team list is supplied, moving to a team is switched on and a team must be
 * picked before CanOk turns true and the error clears. Each setter raises PropertyChanged and then
 * re-runs the check. The two click handlers close the window with a true or false DialogResult.
 */
namespace Skola.ClassTransform
{
  using JalnoTro;
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
/// Interaction logic for TransfromConfirmDialog.xaml
/// </summary>
  public partial class TransfromConfirmDialog : Window, System.ComponentModel.INotifyPropertyChanged
  {
    #region INotifyPropertyChanged
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public void RaisePropertyChanged(string propertyName) =>
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Returns false and raises nothing when object.Equals finds the value unchanged.
    /// </summary>
    protected bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
      if (object.Equals(storage, value))
        return false;

      storage = value;

      this.RaisePropertyChanged(propertyName);

      return true;
    }
    #endregion

    #region Properties
    private team _team;
    public team Team
    {
      get { return _team; }
      set
      {
        SetProperty(ref _team, value);
        UpdateCanConfrim();
      }
    }

    private IEnumerable<team> _teams;
    public IEnumerable<team> Teams
    {
      get { return _teams; }
      set
      {
        SetProperty(ref _teams, value);
        // A non-null list switches MoveToTeam on, which makes a team required; a null list leaves
        // MoveToTeam as it was.
        if (_teams != null)
          MoveToTeam = true;
        UpdateCanConfrim();
      }
    }


    private bool _moveToTeam;
    public bool MoveToTeam
    {
      get { return _moveToTeam; }
      set
      {
        SetProperty(ref _moveToTeam, value);
        UpdateCanConfrim();
      }
    }

    /// <summary>
    /// With no team list the dialog is always valid. Otherwise it is valid when moving is off or a
    /// team is chosen. Example: Teams set, MoveToTeam true and Team null give CanOk false with the
    /// required-field message.
    /// </summary>
    private void UpdateCanConfrim()
    {
      if (_teams == null)
      {
        CanOk = true;
        ErrorMessage = null;
        return;
      }

      if(!_moveToTeam || _team != null)
      {
        CanOk = true;
        ErrorMessage = null;
        return;
      }

      CanOk = false;
      ErrorMessage = $"Pole {Labels.Label_team} je povinné.";
    }

    private string _errorMsg;
    public string ErrorMessage
    {
      get { return _errorMsg; }
      set { SetProperty(ref _errorMsg, value); }
    }
    
    /// <summary>
    /// Starts true, matching the case where no team list has been set yet.
    /// </summary>
    private bool _canOk = true;
    public bool CanOk
    {
      get { return _canOk; }
      set { SetProperty(ref _canOk, value); }
    }


    #endregion




    public TransfromConfirmDialog()
    {
      InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // DialogResult is the value ShowDialog returns to the caller.
      this.DialogResult = true;
      this.Close();
    }

    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;
      this.Close();
    }
  }
}
