namespace Common.UI
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Details and page progress of one report. Every setter except ProgressValue skips the notice
	/// when the value is unchanged.
	/// </summary>
	internal sealed class SaveReportProgressViewModel : INotifyPropertyChanged
	{
		private double progressValue;
		private int finishedPagesCount;
		private int pagesCount;
		private long reportSize;
		private string fileName;
		private DateTime formationDate;
		private string accountType;
		private DateTime periodFrom;
		private DateTime periodTo;
		private string resultOfTrade;
		private bool isFile;

		public double ProgressValue
		{
			get { return progressValue; }
			// This notifies on every set, even with the same value, so each progress update
			// reaches the view.
			set
			{
				progressValue = value;
				OnPropertyChanged();
			}
		}

	
		public SaveReportProgressViewModel()
		{
			// empty
		}

		#region SaveReportProgressViewModel models props

		/// <summary>
		/// Allows to set spot name.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			set
			{
				// String == compares content, so assigning an equal string raises no notice.
				if (value == fileName)
					return;
				fileName = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Allows to set spot formation date.
		/// </summary>
		public DateTime FormationDate
		{
			get { return formationDate; }
			set
			{
				// DateTime equality compares ticks only, so a value that differs only in Kind
				// counts as unchanged and raises no notice.
				if (value == formationDate)
					return;
				formationDate = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Allows to set spot account type.
		/// </summary>
		public string AccountType
		{
			get { return accountType; }
			set
			{
				if (value == accountType)
					return;
				accountType = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Allows to set spot period from.
		/// </summary>
		public DateTime PeriodFrom
		{
			get { return periodFrom; }
			set
			{
				if (value == periodFrom)
					return;
				periodFrom = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// Allows to set spot period to.
		/// </summary>
		public DateTime PeriodTo
		{
			get { return periodTo; }
			set
			{
				if (value == periodTo)
					return;
				periodTo = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Allows to set spot trade result.
		/// </summary>
		public string ResultOfTrade
		{
			get { return resultOfTrade; }
			set
			{
				if (value == resultOfTrade)
					return;
				resultOfTrade = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Model pages count props

		/// <summary>
		/// Finished pages count.
		/// </summary>
		public int FinishedPagesCount
		{
			// Nothing here keeps this between 0 and PagesCount; the caller sets both.
			get { return finishedPagesCount; }
			set
			{
				if (value == finishedPagesCount)
					return;
				finishedPagesCount = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Spot pages count.
		/// </summary>
		public int PagesCount
		{
			get { return pagesCount; }
			set
			{
				if (value == pagesCount)
					return;
				pagesCount = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Model size

		/// <summary>
		/// Spot IsFile.
		/// </summary>
		public bool IsFile
		{
			get { return isFile; }
			set
			{
				if (value == isFile)
					return;
				isFile = value;
				OnPropertyChanged();
				// IsFolder has no field of its own, so its notice must be raised wherever IsFile
				// changes.
				OnPropertyChanged("IsFolder");
			}
		}

		/// <summary>
		/// Spot IsFolder.
		/// </summary>
		public bool IsFolder
		{
			// Always the opposite of IsFile.
			get { return !IsFile; }
		}

		/// <summary>
		/// Allows to set/get model file size.
		/// </summary>
		public long ReportSize
		{
			get { return reportSize; }
			set
			{
				if (reportSize == value)
					return;
				reportSize = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// Call PropertyChanged event. Can raise from setter or calls manually.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName]string propertyName = null)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
