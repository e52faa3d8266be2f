/*
 * Disables a button for a set number of seconds after a click and shows the seconds left in its
 * label. OnClick starts an async loop that waits one second per step and rewrites the label
 * through _hintFormat. When the loop ends, it restores the saved text and re-enables the button.
 * OnDestroy cancels the token so the loop exits at its next check.
 */
namespace UI
{
 using System.Threading.Tasks;
 using System.Threading;
 using UnityEngine;
 using UnityEngine.UI;

 [AddComponentMenu("自定义工具/倒计时按钮", 0), RequireComponent(typeof(Button))]
 public class CountdownButton : MonoBehaviour
 {
  [SerializeField] private int _time;

  /// <summary>
  /// Format string in which {0} receives the seconds left.
  /// </summary>
  [SerializeField] private string _hintFormat;

  [SerializeField] private Button _buttton;

  [SerializeField] private Text _text;

  string _orginalText;

  CancellationTokenSource _cancellationToken = new CancellationTokenSource();

  void Awake()
  {
   _buttton.onClick.AddListener(OnClick);
  }

  private void OnClick()
  {
   _buttton.interactable = false;
   // The continuation runs only when the task faults, and it just logs the exception.
   StartCountDown(_time).ContinueWith(task =>
    {
     Debug.Log(task.Exception);
    }, TaskContinuationOptions.OnlyOnFaulted);
  }

  async Task StartCountDown(int time)
  {
   // Saved on every run, so the label's text at click time is what gets restored.
   _orginalText = _text.text;
   _text.text = string.Format(_hintFormat, time);
   do
   {
    // The await resumes on Unity's synchronization context, so label and button changes happen on
    // the main thread.
    await Task.Delay(1000);
    // With _time 3, the label shows 3, then 2, then 1, and reverts after the third second.
    // Cancellation is checked only after each update.
    if (--time == 0) break;
    _text.text = string.Format(_hintFormat, time);
   } while (!_cancellationToken.IsCancellationRequested);
   _text.text = _orginalText;
   _buttton.interactable = true;
  }

  void OnDestroy()
  {
   _cancellationToken.Cancel();
  }
 }
}
