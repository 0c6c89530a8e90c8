using System;
using System.Threading.Tasks;
using Tortezo.Mobile;
using Tortezo.Mobile.Droid;
using Xunit;
using ImeAction = Android.Views.InputMethods.ImeAction;
using MediaPicker = Tortezo.Mobile.Droid.MediaPicker;

namespace DrareTra.Tests.Android
{
    /// <summary>
    /// The Android services that work without a phone: hashing, the photo picker fed by the
    /// phone, and the mapping of the return key to Android's keyboard action.
    /// </summary>
    public class ServicesTests
    {
        #region Cryptography

        [Theory]
        [InlineData("abc", "A9993E364706816ABA3E25717850C26C9CD0D89D")]
        [InlineData("", "DA39A3EE5E6B4B0D3255BFEF95601890AFD80709")]
        // The text is hashed as UTF-8: "é" is the two bytes C3 A9.
        [InlineData("é", "BF15BE717AC1B080B4F1C456692825891FF5073D")]
        public void HashIsTheUppercaseHexSha1OfTheUtf8Text(string text, string expected)
        {
            Assert.Equal(expected, new Cryptography().Hash(text));
        }

        #endregion

        #region Keyboard action

        [Theory]
        [InlineData(ReturnKeyTypes.Done, ImeAction.Done)]
        [InlineData(ReturnKeyTypes.Go, ImeAction.Go)]
        [InlineData(ReturnKeyTypes.Next, ImeAction.Next)]
        [InlineData(ReturnKeyTypes.Search, ImeAction.Search)]
        [InlineData(ReturnKeyTypes.Send, ImeAction.Send)]
        public void TheReturnKeyTypeGivesTheActionOfTheSameName(ReturnKeyTypes key, ImeAction expected)
        {
            Assert.Equal(expected, key.GetValueFromDescription());
        }

        [Fact]
        public void AReturnKeyTypeAndroidLacksIsNotSupported()
        {
            Assert.Throws<NotSupportedException>(() => ReturnKeyTypes.Google.GetValueFromDescription());
        }

        #endregion

        #region Touches

        [Fact]
        public void TheTouchNamesTheRendererReportsAreTheOnesTheClickBoxReads()
        {
            Assert.Equal(RoundedBoxView.TouchEvent.Down, RoundedBoxView.TouchEvent.Touch);
            Assert.Equal(RoundedBoxView.TouchEvent.Up, RoundedBoxView.TouchEvent.Touchup);
            Assert.Equal(RoundedBoxView.TouchEvent.Cancel, RoundedBoxView.TouchEvent.Touchcancel);
        }

        #endregion
    }

    /// <summary>
    /// The photo picker: the picture is the one the phone sets in PicturePath; none means cancel.
    /// PicturePath is static, so these tests stay in one class and run one at a time.
    /// </summary>
    public class MediaPickerTests : IDisposable
    {
        public void Dispose()
        {
            MediaPicker.PicturePath = null;
        }

        [Fact]
        public void TheServiceIsAnIMediaPicker()
        {
            Assert.IsAssignableFrom<IMediaPicker>(new MediaPicker());
        }

        [Fact]
        public async Task WithoutAPictureThePickIsCanceled()
        {
            MediaPicker.PicturePath = null;
            var picker = new MediaPicker();
            bool selected = false;
            picker.OnMediaSelected = (s, e) => selected = true;

            var task = picker.SelectPhotoAsync(new CameraMediaStorageOptions());

            Assert.True(task.IsCanceled);
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
            Assert.False(selected);
        }

        [Fact]
        public async Task ThePhonesPictureIsReturnedAndReported()
        {
            MediaPicker.PicturePath = "/sdcard/DCIM/photo.jpg";
            var picker = new MediaPicker();
            MediaFile reported = null;
            picker.OnMediaSelected = (s, e) => reported = e.MediaFile;

            var selected = await picker.SelectPhotoAsync(new CameraMediaStorageOptions());
            var taken = await picker.TakePhotoAsync(new CameraMediaStorageOptions());

            Assert.Equal("/sdcard/DCIM/photo.jpg", selected.Path);
            Assert.Equal("/sdcard/DCIM/photo.jpg", taken.Path);
            Assert.Same(taken, reported);
        }

        [Fact]
        public async Task VideosAreNotSupported()
        {
            MediaPicker.PicturePath = "/sdcard/DCIM/photo.jpg";
            var picker = new MediaPicker();
            Exception reported = null;
            picker.OnError = (s, e) => reported = e.Error;

            Assert.False(picker.IsVideosSupported);
            await Assert.ThrowsAsync<NotSupportedException>(() => picker.SelectVideoAsync(new VideoMediaStorageOptions()));
            Assert.IsType<NotSupportedException>(reported);
        }
    }
}
