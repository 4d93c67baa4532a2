/*
 * Declares the back-navigation and UI-reload contract that WeCare implements for its host page.
 */
namespace Nokia.Noa.Sdk.View {

    internal interface INavigation {

        bool HandleGoBack();

        void HandleUiReloaded();
    }
}
