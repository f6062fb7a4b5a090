using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using NLog;
using GarsaVik.Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Client.UIX.LoginWindow;
using GarsaVik.Model.Client.Login.Enums;
using Client.ProgramSettings;
using Model.Client;

namespace Client.UIX
{
	internal sealed class UpdateViewModel : ExtendedNotifyPropertyChanged
	{
		private static readonly Logger logger = BookmarkSiteTreeNodeEditor.FreeDatabase();

		private WebClient webClient;

		private readonly SynchronizationContext synchronizationContext;

		private double progressDownload;

		private string currentStatus;

		private readonly LoginWindowControl _view;

		private readonly IUpdateService updateService;

		private readonly IWebPageAddresses links;

		private readonly IProgramSettings programSettings;

		private string certificateByWho;

		private string certificateName;

		private string updateUrl;

		private readonly DispatcherTimer retryTimer;

		private string checkUrl;

		public string CertificateByWho
		{
			get
			{
				return certificateByWho;
			}
			set
			{
				if (!string.Equals(value, certificateByWho))
				{
					certificateByWho = value;
					RaisePropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(2128));
				}
			}
		}

		public string CertificateName
		{
			get
			{
				return certificateName;
			}
			set
			{
				if (!string.Equals(value, certificateName))
				{
					certificateName = value;
					RaisePropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(2161));
				}
			}
		}

		public double ProgressDownload
		{
			get
			{
				return progressDownload;
			}
			set
			{
				progressDownload = value;
				RaisePropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(2192));
			}
		}

		public string CurrentStatus
		{
			get
			{
				return currentStatus;
			}
			set
			{
				currentStatus = value;
				RaisePropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(2225));
			}
		}

		public Uri Registration
		{
			get
			{
				return links.Registration;
			}
		}

		public Uri Login
		{
			get
			{
				return links.Login;
			}
		}

		public string Version { get; private set; }

		public event Action<bool, Version> UpdateChecked;

		public event Action<bool> UpdateFinished;

		public UpdateViewModel(LoginWindowControl view, IUpdateService updateService, IWebPageAddresses links, IProgramSettings programSettings, string version)
		{
			this.currentStatus = "";
			this.synchronizationContext = new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher);
			certificateByWho = MemoryTreeTreeNodeEditor.FreeDatabase(2883);
			certificateName = MemoryTreeTreeNodeEditor.FreeDatabase(2908);
			retryTimer = new DispatcherTimer();
			retryTimer.Interval = ActivityEventArgsClientScope.FreeDatabase(3.0);
			_view = view;
			this.updateService = updateService;
			this.links = links;
			this.programSettings = programSettings;
			Version = version;
		}

		private static string GetInstallerArguments()
		{
			string directory = FormFactoryClientScope.FreeDatabase(ConfigServiceClientScope.FreeDatabase(DeviceLoaderTreeNodeEditor.FreeDatabase()));
			return FormInvokerTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(2252), directory);
		}

		private void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				RaiseUpdateFinished(false);
				TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(state =>
				{
					string message = Resources.UpdateViewModel_ErrorUpdateCheckingWasHappen;
					Common.UI.PaneSetClientScope dialog = Common.UI.SolutionOptionsClientScope.ClearSymbol(message, MessageType.Error, false);
					PackageSerializerTreeNodeEditor.FreeDatabase(logger, message, e.Error);
					ShowDialog(dialog);
					ProgressDownload = 0.0;
					CurrentStatus = message;
				}), null);
				return;
			}
			string path = (string)e.UserState;
			logger.Trace<string, string>(MemoryTreeTreeNodeEditor.FreeDatabase(2279), MemoryTreeTreeNodeEditor.FreeDatabase(2346), path);
			CurrentStatus = ActivatorCollectionTreeNodeEditor.FreeDatabase(Resources.UpdateViewModel_UnpackingUpdate, new object[0]);
			if (!ConnectionLoaderTreeNodeEditor.FreeDatabase(path))
			{
				if (BookmarkTypeTreeNodeEditor.FreeDatabase(path))
				{
					string installerPath = path;
					logger.Trace<string, string>(MemoryTreeTreeNodeEditor.FreeDatabase(2425), installerPath, GetInstallerArguments());
					try
					{
						Process process = ActivatorTreeClientScope.FreeDatabase();
						MenuLayoutClientScope.FreeDatabase(process, ControlInvokerClientScope.FreeDatabase(installerPath, GetInstallerArguments()));
						TemplateTokenTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(2484));
						XmlFileStackClientScope.FreeDatabase(process);
						TemplateTokenTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(2517));
						WindowStackClientScope.FreeDatabase(process, new EventHandler(delegate(object s, EventArgs args)
						{
							TemplateTokenTreeNodeEditor.FreeDatabase(logger, MethodTreeTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(33457), (object)SelectionStreamClientScope.FreeDatabase(process)));
							if (SelectionStreamClientScope.FreeDatabase(process) == 5)
							{
								Common.UI.PaneSetClientScope dialog = Common.UI.SolutionOptionsClientScope.ClearSymbol(Resources.UpdateViewModel_AdminPrivelegiesRequired, MessageType.Error, false);
								((Common.UI.ActivityResolverClientScope)dialog).OpenQueue();
								Dispatcher dispatcher = SelectionConverterTreeNodeEditor.ClearSymbol(ResourceTreeTreeNodeEditor.FreeDatabase());
								ProjectContextTreeNodeEditor.FreeDatabase(dispatcher, new Action(() =>
								{
									EmulatorSettingsClientScope.FreeDatabase(ResourceTreeTreeNodeEditor.FreeDatabase(), SelectionStreamClientScope.FreeDatabase(process));
								}));
							}
						}));
					}
					catch (Win32Exception ex)
					{
						TemplateTokenTreeNodeEditor.FreeDatabase(logger, MethodTreeTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(2546), (object)ex.NativeErrorCode));
						if (ex.NativeErrorCode == 1223)
						{
							RaiseUpdateFinished(false);
							return;
						}
						TemplateTokenTreeNodeEditor.FreeDatabase(logger, AssistantTableTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(2619), MenuManagerTreeNodeEditor.FreeDatabase(ex)));
					}
					catch (Exception ex)
					{
						PackageSerializerTreeNodeEditor.FreeDatabase(logger, MenuManagerTreeNodeEditor.FreeDatabase(ex), ex);
						ProjectContextTreeNodeEditor.FreeDatabase(SelectionConverterTreeNodeEditor.ClearSymbol(ResourceTreeTreeNodeEditor.FreeDatabase()), new Action(() =>
						{
							EmulatorSettingsClientScope.FreeDatabase(ResourceTreeTreeNodeEditor.FreeDatabase(), ConfigTableClientScope.FreeDatabase(ex));
						}));
					}
					RaiseUpdateFinished(true);
				}
			}
			PathSettingsClientScope.FreeDatabase(webClient, new DownloadProgressChangedEventHandler(OnDownloadProgressChanged));
			ConnectionProviderClientScope.FreeDatabase(webClient, new AsyncCompletedEventHandler(OnDownloadCompleted));
			MenuItemTableClientScope.FreeDatabase(webClient);
			webClient = null;
		}

		private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			ProgressDownload = PcitureEditorClientScope.FreeDatabase(e) / 100.0;
			CurrentStatus = ControlOptionsTreeNodeEditor.FreeDatabase(Resources.UpdateViewModel_DownloadedProgress, (object)(PathLayoutClientScope.FreeDatabase(e) / 1024L), (object)(VectorCollectionClientScope.FreeDatabase(e) / 1024L));
		}

		private void RaiseUpdateChecked(bool available, Version version)
		{
			if (UpdateChecked != null)
			{
				TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(state =>
				{
					ClientConverterClientScope.FreeDatabase(UpdateChecked, available, version);
				}), null);
			}
		}

		private void RaiseUpdateFinished(bool success)
		{
			TemplateTokenTreeNodeEditor.FreeDatabase(logger, MethodTreeTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(2712), (object)success));
			if (UpdateFinished != null)
			{
				TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(state =>
				{
					FileFactoryClientScope.FreeDatabase(UpdateFinished, success);
				}), null);
			}
		}

		private void ShowUpdateCheckError()
		{
			Common.UI.PaneSetClientScope dialog = Common.UI.SolutionOptionsClientScope.ClearSymbol(Resources.UpdateViewModel_ErrorUpdateCheckingWasHappen, MessageType.Error, false);
			((Common.UI.ActivityResolverClientScope)dialog).InsertDatabase = Resources.UpdateViewModel_ErrorUpdateChecking;
			ShowDialog(dialog);
		}

		private void ShowDialog(Common.UI.ActivityResolverClientScope dialog)
		{
			TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(state =>
			{
				dialog.Owner = ClientResolverTreeNodeEditor.FreeDatabase(_view);
				dialog.OpenQueue();
			}), null);
		}

		private void CheckForUpdates(string url)
		{
			checkUrl = url;
			ControlDictionaryClientScope.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(2757), url);
			Version version = null;
			try
			{
				webClient = updateService.CreateWebClient();
				bool? result = updateService.CheckForUpdate(ref url, ref version);
				if (result == true)
				{
					updateUrl = url;
					RaiseUpdateChecked(true, version);
					return;
				}
				if (result == false)
				{
					RaiseUpdateChecked(false, version);
					return;
				}
				if (!result.HasValue)
				{
					TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(OnUpdateInfoMissing), null);
					AspectLoaderTreeNodeEditor.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(2822));
					RaiseUpdateChecked(false, version);
					return;
				}
				retryTimer.Tick += OnRetryTimerTick;
				retryTimer.Start();
			}
			catch (Exception ex)
			{
				TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(OnUpdateCheckFailed), null);
				logger.Error<Exception>(ex);
				RaiseUpdateChecked(false, version);
			}
		}

		private void OnRetryTimerTick(object sender, EventArgs e)
		{
			retryTimer.Stop();
			retryTimer.Tick -= OnRetryTimerTick;
			CheckForUpdates(checkUrl);
		}

		private void DownloadUpdate(Version version)
		{
			string url = updateUrl;
			ControlDictionaryClientScope.FreeDatabase(logger, MemoryTreeTreeNodeEditor.FreeDatabase(2757), url);
			try
			{
				PackageEditorClientScope.FreeDatabase(webClient, new DownloadProgressChangedEventHandler(OnDownloadProgressChanged));
				LineStreamTreeNodeEditor.FreeDatabase(webClient, new AsyncCompletedEventHandler(OnDownloadCompleted));
				updateService.OpenQueue(url, version);
			}
			catch (Exception ex)
			{
				TemplateResolverClientScope.FreeDatabase(synchronizationContext, new SendOrPostCallback(OnDownloadFailed), null);
				logger.Error<Exception>(ex);
				RaiseUpdateFinished(false);
			}
		}

		public void StartUpdateCheck()
		{
			BackgroundWorker backgroundWorker = ConfigStreamClientScope.FreeDatabase();
			PluginTreeClientScope.FreeDatabase(backgroundWorker, true);
			ReferenceTypeClientScope.FreeDatabase(backgroundWorker, new DoWorkEventHandler(OnCheckForUpdatesWork));
			RegistryServiceClientScope.FreeDatabase(backgroundWorker);
		}

		public void StartUpdateDownload(Version version)
		{
			BackgroundWorker backgroundWorker = ConfigStreamClientScope.FreeDatabase();
			PluginTreeClientScope.FreeDatabase(backgroundWorker, true);
			ReferenceTypeClientScope.FreeDatabase(backgroundWorker, new DoWorkEventHandler(delegate(object sender, DoWorkEventArgs args)
			{
				CurrentStatus = Resources.UpdateViewModel_WaitForConnect;
				DownloadUpdate(version);
			}));
			RegistryServiceClientScope.FreeDatabase(backgroundWorker);
		}

		private void OnUpdateInfoMissing(object state)
		{
			ShowUpdateCheckError();
		}

		private void OnUpdateCheckFailed(object state)
		{
			ShowUpdateCheckError();
		}

		private void OnDownloadFailed(object state)
		{
			ShowUpdateCheckError();
		}

		private void OnCheckForUpdatesWork(object sender, DoWorkEventArgs e)
		{
			CurrentStatus = Resources.UpdateViewModel_WaitForConnect;
			string url = XmlFileContextClientScope.FreeDatabase(programSettings);
			CheckForUpdates(url);
		}
	}
}
