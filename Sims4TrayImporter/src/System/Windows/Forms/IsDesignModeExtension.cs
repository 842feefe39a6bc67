/*
 * Reports whether a component is running inside a designer. It checks its own site first, then the
 * designer host's root container, and otherwise falls back to the process-wide LicenseManager
 * usage mode.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace System.Windows.Forms
{
	public static class IsDesignModeExtension
	{
		public static bool IsDesignMode(this Component component)
		{
			// With no site to ask, the license usage mode is the only signal left.
			if (component == null || component.Site == null)
				return LicenseManager.UsageMode == LicenseUsageMode.Designtime;

			if (component.Site.DesignMode)
				return true;

			// A child control's site may not report DesignMode, but the root container being
			// designed does.
			IDesignerHost designerHost = component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (designerHost != null)
			{
				IComponent rootComponent = designerHost.RootComponent;
				if (rootComponent is ContainerControl)
				{
					if (rootComponent.Site != null && rootComponent.Site.DesignMode)
						return true;
				}
			}
			return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
		}
	}
}
