// The scenes of the build, made in code: the first scene with HeadScene, "Title" and "MainScene".
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static class Scenes
    {
        public const string First = "Head";

        public static void Register()
        {
            // Registering through First keeps the name used to load the head scene and the name it
            // is registered under the same.
            Engine.RegisterScene(First, BuildHead);
            Engine.RegisterScene("Title", BuildTitle);
            Engine.RegisterScene("MainScene", MainScene.Build);
        }

        private static void BuildHead()
        {
            SceneBuilder.Add<HeadScene>(SceneBuilder.Create("HeadScene"));
        }

        private static void BuildTitle()
        {
            GameObject canvas = SceneBuilder.Create("Canvas");
            Title title = SceneBuilder.Add<Title>(SceneBuilder.Create("Title", canvas.transform));
            // A fillAmount of 0 draws none of a filled Image, so the loading bar starts empty.
            SceneBuilder.Get<Image>(title, "imageLoadingBar").fillAmount = 0f;

            // The consent frames start hidden; Title shows the one the country needs.
            GameObject agreement = SceneBuilder.Get<GameObject>(title, "objAgreementFrame");
            agreement.SetActive(false);
            SceneBuilder.Size(title, "objAgreementMarks", 2);
            SceneBuilder.Size(title, "scrolls", 2);
            // The marks and scrolls are moved under the agreement frame, so showing or hiding the
            // frame also shows or hides them.
            foreach (GameObject mark in SceneBuilder.Get<GameObject[]>(title, "objAgreementMarks"))
                mark.transform.SetParent(agreement.transform);
            foreach (ScrollRect scroll in SceneBuilder.Get<ScrollRect[]>(title, "scrolls"))
                scroll.transform.SetParent(agreement.transform);

            GameObject gdpr = SceneBuilder.Get<GameObject>(title, "objGDPRFrame");
            gdpr.SetActive(false);
            SceneBuilder.Get<GameObject>(title, "objGDPRCheckMark").transform.SetParent(gdpr.transform);
            SceneBuilder.Popups(title, "objAgreementFrame objGDPRFrame");
        }
    }
}
