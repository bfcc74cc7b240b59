/*
 * Asks the NativeShareScreenShot fetched at construction to share a screenshot; a_data is ignored,
 * so every execution makes the same share call.
 */
using UnityEngine;

public class NativeShareScreenshotCommand : AbstractCommand
{
    private NativeShareScreenShot m_nativeShareScreenShot;

    public NativeShareScreenshotCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_nativeShareScreenShot = m_dependancyContainer.Get <NativeShareScreenShot> ();
    }

    protected override void Execute(object[] a_data)
    {
        m_nativeShareScreenShot.ShareScreenshot();
    }
}
