/*
 * Holds the state of a find-and-replace popup: the search and replacement text with validation,
 * the match options, the search direction, and whether replace is available in the active editor.
 * Setting Text or Replace clears that property's errors, re-adds the empty-value error if it
 * applies, then raises ErrorsChanged and PropertyChanged. OnErrorsChanged also refreshes the
 * derived HasErrors, HasFindErrors, HasReplaceErrors and IsReplaceMode flags. Changes to the
 * programming context's ActiveEditor re-raise the replace-related flags, so bound controls follow
 * editor switches.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace GarsaVik.Client.ViewModel.Programming.Popups
{
  public class FindViewModel : ViewModelBase, INotifyDataErrorInfo
  {
    #region Constants and Fields

    /// <summary>
    /// Data error info helper.
    /// </summary>
    private readonly NotifyDataErrorInfoHelper _dataErrorInfoHelper = new NotifyDataErrorInfoHelper();

    /// <summary>
    /// Length bound for Text and Replace: a value is stored only when it is shorter than this, so
    /// 129 characters is accepted and 130 is not.
    /// </summary>
    private const int TextSymbolLimit = 130;

    private string _text;

    private bool _isMatchWholeWord;

    private bool _isMatchCase;

    private bool _isDirectionUp;

    private string _replace;

    public string Text
    {
      get
      {
        return _text;
      }
      
      set
      {
        // Unchanged values return before errors are touched or any event is raised.
        if (value == _text)
        {
          return;
        }

        // Errors for this property are dropped first, so the error list reflects only the new
        // value.
        _dataErrorInfoHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName(nameof(Text)));

        if (string.IsNullOrEmpty(value))
        {
          // A null or empty value is still stored but flagged with the empty-text error, which
          // keeps HasErrors true until text is entered.
          _dataErrorInfoHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName(nameof(Text)), ResourcesLocalization.Resources.FindView_TextEmpty_Tooltip);
          _text = value;
        }
        else if (value.Length < TextSymbolLimit)
        {
          // A value of 130 or more characters is not stored, so _text keeps its previous value.
          // The events below still fire, so a bound control can reread the old text.
          _text = value;
        }

        // Raised after every stored or rejected change, once the error set is updated.
        OnErrorsChanged(nameof(Text));
        OnPropertyChanged(nameof(Text));
      }
    }

    public string Replace
    {
      get
      {
        return _replace;
      }
      
      set
      {
        if (value == _replace)
        {
          return;
        }

        // Validation matches Text: an empty value is stored with an error, and a value of 130 or
        // more characters is not stored.
        _dataErrorInfoHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName(nameof(Replace)));

        if (string.IsNullOrEmpty(value))
        {
          _dataErrorInfoHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName(nameof(Replace)), ResourcesLocalization.Resources.FindView_ReplaceTextEmpty_Tooltip);
          _replace = value;
        }
        else if (value.Length < TextSymbolLimit)
        {
          _replace = value;
        }

        OnErrorsChanged(nameof(Replace));
        OnPropertyChanged(nameof(Replace));
      }
    }

    public bool IsMatchWholeWord
    {
      get
      {
        return _isMatchWholeWord;
      }
      
      set
      {
        if (value.Equals(_isMatchWholeWord))
        {
          return;
        }
        
        _isMatchWholeWord = value;
        OnPropertyChanged("IsMatchWholeWord");
      }
    }

    public bool IsMatchCase
    {
      get
      {
        return _isMatchCase;
      }
      
      set
      {
        if (value.Equals(_isMatchCase))
        {
          return;
        }
        
        _isMatchCase = value;
        OnPropertyChanged("IsMatchCase");
      }
    }

    public bool IsDirectionUp
    {
      get
      {
        return _isDirectionUp;
      }

       set
      {
        if (value.Equals(_isDirectionUp))
        {
          return;
        }

        _isDirectionUp = value;
        OnPropertyChanged("IsDirectionUp");
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The backing fields start as null, so assigning empty strings runs both setters. Each stores
    /// the empty string and records its empty-text error, so a new instance begins with HasErrors
    /// true. No ErrorsChanged subscriber exists yet, so OnErrorsChanged announces nothing here.
    /// </summary>
    public FindViewModel(IProgrammingContext programmingContext)
    {
      ProgrammingContext = programmingContext;
      Text = string.Empty;
      Replace = string.Empty;

      // Lets the popup track the context's ActiveEditor for the replace-related flags.
      programmingContext.PropertyChanged += ProgrammingContext_PropertyChanged;
    }

    public bool IsReplaceMode
    {
      get
      {
        // Replace is offered only when there is an active editor and it is writable; a null editor
        // gives false.
        return ProgrammingContext.ActiveEditor != null && !ProgrammingContext.ActiveEditor.IsReadOnly;
      }
    }

    public IProgrammingContext ProgrammingContext { get; private set; }

    public Window Window { get; set; }

    private void ProgrammingContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only ActiveEditor changes matter; other context properties are ignored.
      if (e.PropertyName == nameof(ProgrammingContext.ActiveEditor))
      {
        OnPropertyChanged(nameof(IsReplaceMode));
        OnPropertyChanged(nameof(HasErrors));
        OnPropertyChanged(nameof(HasReplaceErrors));
      }
    }

    #region Implementation of INotifyDataErrorInfo

    public IEnumerable GetErrors(string propertyName)
    {
      // A null or empty name asks for object-level errors; none are tracked, so an empty sequence
      // is returned.
      return string.IsNullOrEmpty(propertyName) ? Enumerable.Empty<object>() : _dataErrorInfoHelper.GetErrors(propertyName);
    }

    public bool HasErrors { get { return _dataErrorInfoHelper.HasErrors; } }

    public bool HasFindErrors { get { return _dataErrorInfoHelper.PropertyHasErrors(nameof(Text)); } }

    /// <summary>
    /// True when either field is empty or any error is recorded, so replace needs both texts and a
    /// valid form. For example, Text "a" with an empty Replace gives true.
    /// </summary>
    public bool HasReplaceErrors { get { return string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(Replace) || _dataErrorInfoHelper.HasErrors; } }

    public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

    /// <summary>
    /// The derived flags are announced only when something listens to ErrorsChanged; without a
    /// subscriber the method does nothing.
    /// </summary>
    public void OnErrorsChanged([CallerMemberName] string propertyName = null)
    {
      var handler = ErrorsChanged;
      if (handler != null)
      {
        handler(this, new DataErrorsChangedEventArgs(propertyName));       
        OnPropertyChanged(nameof(HasErrors));
        OnPropertyChanged(nameof(HasFindErrors));
        OnPropertyChanged(nameof(HasReplaceErrors));
        OnPropertyChanged(nameof(IsReplaceMode));
      }
    }
    
    #endregion

    #endregion
  }
}
