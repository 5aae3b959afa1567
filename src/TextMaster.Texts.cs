/*
 * Turns a text identifier and a language choice into one fixed display string, returning a literal
 * built into the code for every pairing it knows. GetText holds the whole table as an outer switch
 * on the TextCode. Inside each case is a second switch on the language whose branches return at
 * once, so control goes in, picks one literal and leaves. No field is read or written and no call
 * order is needed, so any caller may ask for any string at any time and get the same answer for
 * the same arguments. Each inner switch ends in a default branch, so a language without its own
 * entry still gets text. Only a TextCode that none of the outer cases names reaches the final
 * empty-string return.
 */
using UnityEngine;
using System.IO.Compression;
using LanguageType = DataMaster.LanguageType;

public partial class TextMaster : MonoBehaviour{

	/// <summary>
	/// Looks up one display string by text identifier and language. The outer switch picks the
	/// block for code, and the inner switch on lang returns that block's literal for the language,
	/// so the result is one of the string constants written here and no new string is built per
	/// call. Both parameters are enum values, so null cannot arrive. A value outside the listed
	/// cases is still handled, either by an inner default or by the empty return at the end.
	/// Although this is an instance method, it reads no fields, so the result depends only on the
	/// two arguments.
	/// </summary>
	public string GetText(TextCode code, LanguageType lang) {
	// Every case block below ends in an inner switch whose branches all return, default included,
	// so the end of each block can never be reached. That is why no break follows any case. A new
	// inner branch that does not return would let control reach the end of its outer case, and the
	// outer case would then need its own break or return to compile.
	switch (code){
	// Text for finishing every stage. All fifteen named languages have their own entry, and the
	// default repeats the English literal. Any LanguageType value not named here therefore reads
	// exactly like the English result. Example: GetText(TextCode.AllClear, LanguageType.Italian)
	// matches the Italian label and returns its literal without reaching default.
	case TextCode.AllClear:
		{
			// This inner switch on lang is the pattern each block repeats: one case per supported
			// language, each returning immediately, then a default. The order of the labels has no
			// effect, because they are distinct constants. Repeating a label inside one block
			// would not compile, so each language can appear at most once per block.
			switch (lang){
			case LanguageType.English: return "Congratulations! You cleared all stages!";
			case LanguageType.Korean: return "축하합니다, 모든 스테이지를 클리어하셨습니다!"; 
			case LanguageType.ChineseSm: return "恭喜！已完成所有关卡！";
			case LanguageType.ChineseTr: return "恭喜！已完成所有關卡！";
			case LanguageType.Japanese: return "おめでとう！全ステージをクリアしたよ！";
			case LanguageType.Spanish: return "¡Enhorabuena! ¡Has superado todas las fases!";
			case LanguageType.Portuguese: return "Parabéns! Passou todos os níveis!";
			case LanguageType.Russian: return "Поздравляем! Все уровни пройдены!";
			case LanguageType.Italian: return "Complimenti! Hai superato tutti i livelli!";
			case LanguageType.German: return "Glückwunsch! Du hast alle Level geschafft!";
			case LanguageType.French: return "Bravo! Vous avez terminé tous les niveaux!";
			case LanguageType.Indonesian: return "Selamat! Kau menyelesaikan semua level!";
			case LanguageType.Thai: return "ยินดีด้วย! คุณเคลียร์ด่านได้หมดแล้ว!";
			case LanguageType.Arabic: return "تهانينا! لقد تخطيت كافة المراحل!";
			case LanguageType.Vietnamese: return "Chúc mừng! Bạn đã hoàn thành tất cả các màn chơi!";
			// The default branch is what a language without its own case receives. Here it repeats
			// the English literal, so for an unlisted language x, GetText(TextCode.AllClear, x)
			// returns the same string as the English call. Changing the English line without this
			// one would make the two results diverge.
			default: return "Congratulations! You cleared all stages!";
			}
		}
	// Heading of the review request that is paired with ReviewPopupText below. Every one of the
	// fifteen listed languages has a literal, so only LanguageType values outside those fifteen
	// fall through to default, which returns the English question unchanged.
	case TextCode.ReviewPopupTitle:
		{
			switch (lang){
			case LanguageType.English: return "Are you having fun?";
			case LanguageType.Korean: return "재미있게 즐기고 계신가요?"; 
			case LanguageType.ChineseSm: return "玩得开心吗？";
			case LanguageType.ChineseTr: return "玩得開心嗎？";
			case LanguageType.Japanese: return "お楽しみいただけましたか？";
			case LanguageType.Spanish: return "¿Te lo estás pasando bien?";
			case LanguageType.Portuguese: return "Está a divertir-se?";
			case LanguageType.Russian: return "Нравится игра?";
			case LanguageType.Italian: return "Ti stai divertendo?";
			case LanguageType.German: return "Gefällt dir das Spiel?";
			case LanguageType.French: return "Vous vous amusez?";
			case LanguageType.Indonesian: return "Apakah kamu bersenang-senang?";
			case LanguageType.Thai: return "คุณเล่นเกมสนุกไหม";
			case LanguageType.Arabic: return "هل تستمتع؟";
			case LanguageType.Vietnamese: return "Bạn có thấy vui khi chơi không?";
			default: return "Are you having fun?";
			}
		}
	// Body text that goes with the review heading. The English and default literals are the same
	// characters, including the missing space after the comma. An edit to one must be copied to
	// the other, or unlisted languages will show different punctuation from English.
	case TextCode.ReviewPopupText:
		{
			switch (lang){
			case LanguageType.English: return "Leave us a review,it helps the developers make the game better!";
			case LanguageType.Korean: return "리뷰를 남겨주시면 개발사에 큰 힘과 도움이 됩니다."; 
			case LanguageType.ChineseSm: return "您的评语，对开发公司是莫大的帮助！";
			case LanguageType.ChineseTr: return "您的評語，對開發公司是莫大的幫助！";
			case LanguageType.Japanese: return "作成いただいたレビューは 今後の開発に大いに役立ちます";
			case LanguageType.Spanish: return "¡Déjanos un comentario, ayuda a los desarrolladores a mejorar el juego!";
			case LanguageType.Portuguese: return "Deixe-nos um comentário, ajuda os desenvolvedores a melhorar o jogo!";
			case LanguageType.Russian: return "Оставьте нам отзыв, это поможет разработчикам сделать игру лучше!";
			case LanguageType.Italian: return "Lasciaci una recensione, aiuta gli sviluppatori a migliorare il gioco!";
			case LanguageType.German: return "Lassen Sie uns eine Bewertung, es hilft den Entwicklern, das Spiel besser zu machen!";
			case LanguageType.French: return "Laissez-nous un commentaire, cela aide les développeurs à améliorer le jeu!";
			case LanguageType.Indonesian: return "Tinggalkan kami ulasan, ini membantu pengembang membuat game lebih baik!";
			case LanguageType.Thai: return "ปล่อยให้เรารีวิวมันช่วยให้นักพัฒนาทำให้เกมดีขึ้น!";
			case LanguageType.Arabic: return "اترك لنا مراجعة ، فهي تساعد المطورين على جعل اللعبة أفضل";
			case LanguageType.Vietnamese: return "Để lại cho chúng tôi một đánh giá, nó giúp các nhà phát triển làm cho trò chơi tốt hơn!";
			default: return "Leave us a review,it helps the developers make the game better!";
			}
		}
	// Label for restoring earlier purchases. The Spanish and Portuguese cases return identical
	// text. That is harmless, because each case returns its own literal independently, and editing
	// one does not affect the other. The Vietnamese entry ends with a period that the other labels
	// here lack, so its rendered width includes that character.
	case TextCode.Restore:
		{
			switch (lang){
			case LanguageType.English: return "Restore Purchases";
			case LanguageType.Korean: return "구매복원"; 
			case LanguageType.ChineseSm: return "购买恢复";
			case LanguageType.ChineseTr: return "購買恢復";
			case LanguageType.Japanese: return "購入復元";
			case LanguageType.Spanish: return "Restaurar compras";
			case LanguageType.Portuguese: return "Restaurar compras";
			case LanguageType.Russian: return "Восстановить покупки";
			case LanguageType.Italian: return "Ripristina acquisti";
			case LanguageType.German: return "Käufe wiederherstellen";
			case LanguageType.French: return "Restaurer les achats";
			case LanguageType.Indonesian: return "Pulihkan Pembelian";
			case LanguageType.Thai: return "คืนค่ารายการที่ซื้อ";
			case LanguageType.Arabic: return "استعادة الشراء";
			case LanguageType.Vietnamese: return "Khôi phục giao dịch mua.";
			default: return "Restore Purchases";
			}
		}
	// Label for removing advertising. The English and Korean case lines are indented further than
	// the rest. That is whitespace only and has no effect on matching. All fifteen languages are
	// covered, and default repeats the English words.
	case TextCode.RemoveAds:
		{
			switch (lang){
				case LanguageType.English: return "Remove Ads";
				case LanguageType.Korean: return "광고제거"; 
			case LanguageType.ChineseSm: return "删除广告";
			case LanguageType.ChineseTr: return "刪除廣告";
			case LanguageType.Japanese: return "広告ブロック";
			case LanguageType.Spanish: return "Eliminar anuncios";
			case LanguageType.Portuguese: return "Remover anúncios";
			case LanguageType.Russian: return "Убрать рекламу";
			case LanguageType.Italian: return "Rimuovi pubblicità";
			case LanguageType.German: return "Werbung entfernen";
			case LanguageType.French: return "Supprimer les pubs";
			case LanguageType.Indonesian: return "Hilangkan Iklan";
			case LanguageType.Thai: return "นำโฆษณาออก";
			case LanguageType.Arabic: return "حذف الإعلانات";
			case LanguageType.Vietnamese: return "Loại bỏ quảng cáo.";
			default: return "Remove Ads";
			}
		}
	// Message for a data reload that could not happen. Here the default literal is not the English
	// one. English gets the reload wording, while a language without its own case gets the
	// not-connected wording from default. For example, GetText(TextCode.NetworkError, x) for an
	// unlisted x returns "Not connected to the network." instead of "Cannot reload data right
	// now.".
	case TextCode.NetworkError:
		{
			switch (lang){
			case LanguageType.English: return "Cannot reload data right now.";
			case LanguageType.Korean: return "데이터를 불러올 수 없습니다."; 
			case LanguageType.ChineseSm: return "您目前无法导入数据。";
			case LanguageType.ChineseTr: return "您目前无法导入数据。";
			case LanguageType.Japanese: return "データを読み込むことができません";
			case LanguageType.Spanish: return "No estás conectado a la red.";
			case LanguageType.Portuguese: return "Não está ligado à rede.";
			case LanguageType.Russian: return "Невозможно перезагрузить данные прямо сейчас.";
			case LanguageType.Italian: return "Connessione alla rete assente.";
			case LanguageType.German: return "Keine Verbindung zum Netzwerk.";
			case LanguageType.French: return "Impossible de recharger les données en ce moment.";
			case LanguageType.Indonesian: return "Tidak dapat memuat ulang data sekarang.";
			case LanguageType.Thai: return "ไม่สามารถโหลดข้อมูลใหม่ได้ในตอนนี้";
			case LanguageType.Arabic: return "غير متصل بالشبكة.";
			case LanguageType.Vietnamese: return "Bây giờ không thể tải dữ liệu.";
			default: return "Not connected to the network.";
			}
		}
	// Confirmation after purchases have been restored, the outcome text to the Restore label
	// above. Example: GetText(TextCode.PurchaseRestored, LanguageType.French) matches the French
	// case and returns "Vos achats ont été restaurés!". Only languages outside the fifteen listed
	// reach the English default.
	case TextCode.PurchaseRestored:
		{
			switch (lang){
			case LanguageType.English: return "Your purchases were restored!";
			case LanguageType.Korean: return "구매가 복구 되었습니다!"; 
			case LanguageType.ChineseSm: return "购买已恢复！";
			case LanguageType.ChineseTr: return "購買已恢復！";
			case LanguageType.Japanese: return "購入が復元されました！";
			case LanguageType.Spanish: return "¡Tus compras se han restaurado!";
			case LanguageType.Portuguese: return "As suas compras foram restauradas!";
			case LanguageType.Russian: return "Покупки восстановлены!";
			case LanguageType.Italian: return "I tuoi acquisti sono stati ripristinati!";
			case LanguageType.German: return "Deine Käufe wurden wiederhergestellt!";
			case LanguageType.French: return "Vos achats ont été restaurés!";
			case LanguageType.Indonesian: return "Pembelian kamu telah dipulihkan!";
			case LanguageType.Thai: return "เรียกคืนรายการที่ซื้อของคุณแล้ว!";
			case LanguageType.Arabic: return "سيتم استعادة مشترياتك!";
			case LanguageType.Vietnamese: return "Giao dịch mua của bạn đã được khôi phục!";
			default: return "Your purchases were restored!";
			}
		}
	// Prompt that encourages beating a previous record. Every listed language returns its own
	// sentence, and the default equals English. The text holds no placeholder for the record
	// value, so any number shown to the player has to be composed by the caller around this
	// string.
	case TextCode.ChallengeNewRecord:
		{
			switch (lang){
			case LanguageType.English: return "Try to get a new record!";
			case LanguageType.Korean: return "새로운 기록에 도전해 보세요!"; 
			case LanguageType.ChineseSm: return "挑战新的纪录！";
			case LanguageType.ChineseTr: return "挑戰新的紀錄！";
			case LanguageType.Japanese: return "新たな記録に挑戦しよう！";
			case LanguageType.Spanish: return "¡Intenta batir un nuevo récord!";
			case LanguageType.Portuguese: return "Tente atingir um novo recorde!";
			case LanguageType.Russian: return "Попробуй поставить новый рекорд!";
			case LanguageType.Italian: return "Prova a stabilire un nuovo record!";
			case LanguageType.German: return "Versuche, einen neuen Rekord aufzustellen!";
			case LanguageType.French: return "Essayez de battre votre record!";
			case LanguageType.Indonesian: return "Cobalah untuk mendapatkan rekor baru!";
			case LanguageType.Thai: return "ลองทำลายสถิติ!";
			case LanguageType.Arabic: return "حاول تحقيق رقم قياسي جديد!";
			case LanguageType.Vietnamese: return "Cố gắng tạo ra một kỷ lục mới!";
			default: return "Try to get a new record!";
			}
		}
	// Question asked before data is imported from a server. It pairs with LoadSuccess, SaveData
	// and SaveSuccess further down, which are separate codes with their own blocks. Changing the
	// wording here does not change those messages, and each has to be kept consistent by hand.
	case TextCode.LoadData:
		{
			switch (lang){
			case LanguageType.English: return "Would you like to import data from the server?";
			case LanguageType.Korean: return "서버에 저장된 기존의 진행상황을 불러오시겠습니까?"; 
			case LanguageType.ChineseSm: return "要从服务器调回数据吗？";
			case LanguageType.ChineseTr: return "要從伺服器調回數據嗎？";
			case LanguageType.Japanese: return "データをサーバーから読み込みますか？";
			case LanguageType.Spanish: return "¿Quieres cargar los datos almacenados en el servidor?";
			case LanguageType.Portuguese: return "Você deseja carregar os dados armazenados no servidor?";
			case LanguageType.Russian: return "Вы хотите загрузить данные, хранящиеся на сервере?";
			case LanguageType.Italian: return "Vuoi caricare i dati memorizzati sul server?";
			case LanguageType.German: return "Möchten Sie die auf dem Server gespeicherten Daten laden?";
			case LanguageType.French: return "Voulez-vous charger les données stockées sur le serveur?";
			case LanguageType.Indonesian: return "Apakah Anda ingin memuat data yang disimpan di server?";
			case LanguageType.Thai: return "คุณต้องการโหลดข้อมูลที่เก็บไว้ในเซิร์ฟเวอร์หรือไม่?";
			case LanguageType.Arabic: return "هل تريد تحميل البيانات المخزنة على الخادم؟";
			case LanguageType.Vietnamese: return "Bạn có muốn tải dữ liệu được lưu trữ trên máy chủ không?";
			default: return "Would you like to import data from the server?";
			}
		}
	// One-word deferral label. The English and Korean lines are indented differently from the
	// others, which does not matter to the switch. The Chinese entries end with an exclamation
	// mark while English does not, so the label lengths and punctuation vary per language.
	case TextCode.Later:
		{
			switch (lang){
				case LanguageType.English: return "Later";
				case LanguageType.Korean: return "나중에"; 
			case LanguageType.ChineseSm: return "下次再说！";
			case LanguageType.ChineseTr: return "下次再說！";
			case LanguageType.Japanese: return "後で作成";
			case LanguageType.Spanish: return "Luego";
			case LanguageType.Portuguese: return "Mais tarde";
			case LanguageType.Russian: return "Потом";
			case LanguageType.Italian: return "Dopo";
			case LanguageType.German: return "Später";
			case LanguageType.French: return "Plus tard";
			case LanguageType.Indonesian: return "Kemudian";
			case LanguageType.Thai: return "ต่อมา";
			case LanguageType.Arabic: return "في وقت لاحق";
			case LanguageType.Vietnamese: return "Một lát sau";
			default: return "Later";
			}
		}
	// Label for writing a review, the counterpart to Later within the review texts above. All
	// fifteen languages are present. The default returns the English "Write a review", so adding a
	// language only requires a new case, and until then that language shows English.
	case TextCode.RateNow:
		{
			switch (lang){
			case LanguageType.English: return "Write a review";
			case LanguageType.Korean: return "리뷰남기기"; 
			case LanguageType.ChineseSm: return "编辑评语";
			case LanguageType.ChineseTr: return "編輯評語";
			case LanguageType.Japanese: return "レビューを作成";
			case LanguageType.Spanish: return "Escribe una reseña";
			case LanguageType.Portuguese: return "Escreva uma crítica";
			case LanguageType.Russian: return "Написать обзор";
			case LanguageType.Italian: return "Scrivere una recensione";
			case LanguageType.German: return "Eine Rezension schreiben";
			case LanguageType.French: return "Écrire une critique";
			case LanguageType.Indonesian: return "Menulis review";
			case LanguageType.Thai: return "แสดงความคิดเห็น";
			case LanguageType.Arabic: return "أكتب مراجعة";
			case LanguageType.Vietnamese: return "Viết bình luận";
			default: return "Write a review";
			}
		}
	// Short failure heading. It is separate from the code Fail near the end, which returns a
	// different, shorter word and covers fewer languages. Callers that mean mission failure must
	// ask for this code, because the two are not interchangeable.
	case TextCode.MissionFailed:
		{
			switch (lang){
				case LanguageType.English: return "Mission failed";
				case LanguageType.Korean: return "미션 실패"; 
			case LanguageType.ChineseSm: return "任务失败";
			case LanguageType.ChineseTr: return "任務失敗";
			case LanguageType.Japanese: return "ミッション失敗";
			case LanguageType.Spanish: return "Misión fallida";
			case LanguageType.Portuguese: return "Missão fracassada";
			case LanguageType.Russian: return "Задание провалено";
			case LanguageType.Italian: return "Missione fallita";
			case LanguageType.German: return "Mission fehlgeschlagen";
			case LanguageType.French: return "Échec de la mission";
			case LanguageType.Indonesian: return "Misi gagal";
			case LanguageType.Thai: return "ภารกิจล้มเหลว";
			case LanguageType.Arabic: return "فشلت المهمة";
			case LanguageType.Vietnamese: return "Nhiệm vụ thất bại";
			default: return "Mission failed";
			}
		}
	// Question asking whether to close the game entirely. It is different from QuitNow below,
	// which asks about giving up the current play. The two codes have separate literals in every
	// language, so each wording can be changed without touching the other.
	case TextCode.Quit:
		{
			switch (lang){
				case LanguageType.English: return "Do you want to close the game?";
				case LanguageType.Korean: return "게임을 종료하시겠습니까?"; 
			case LanguageType.ChineseSm: return "是否结束游戏？";
			case LanguageType.ChineseTr: return "結束遊戲嗎？";
			case LanguageType.Japanese: return "ゲームを終了しますか？";
			case LanguageType.Spanish: return "¿Quieres cerrar el juego?";
			case LanguageType.Portuguese: return "Deseja fechar o jogo?";
			case LanguageType.Russian: return "Закрыть игру?";
			case LanguageType.Italian: return "Vuoi chiudere il gioco?";
			case LanguageType.German: return "Möchtest du das Spiel beenden?";
			case LanguageType.French: return "Voulez-vous quitter le jeu?";
			case LanguageType.Indonesian: return "Apakah kamu ingin menutup game?";
			case LanguageType.Thai: return "คุณต้องการปิดเกมหรือไม่";
			case LanguageType.Arabic: return "هل ترغب في إغلاق اللعبة؟";
			case LanguageType.Vietnamese: return "Bạn có muốn đóng trò chơi không?";
			default: return "Do you want to close the game?";
			}
		}
	// Short success notice for loading. Default and English both return "Successfully obtained".
	// The Thai entry is a separate literal like every other case, and nothing here checks that the
	// translations mean the same thing, so the table's accuracy rests entirely on the literals.
	case TextCode.LoadSuccess:
		{
			switch (lang){
				case LanguageType.English: return "Successfully obtained";
				case LanguageType.Korean: return "불러오기 성공"; 
			case LanguageType.ChineseSm: return "加载成功";
			case LanguageType.ChineseTr: return "載入成功";
			case LanguageType.Japanese: return "ローディング成功";
			case LanguageType.Spanish: return "Obtenido correctamente";
			case LanguageType.Portuguese: return "Obtido com sucesso";
			case LanguageType.Russian: return "Успешно получено";
			case LanguageType.Italian: return "Ottenuto con successo";
			case LanguageType.German: return "Bezug erfolgreich";
			case LanguageType.French: return "Obtenu avec succès";
			case LanguageType.Indonesian: return "Berhasil didapatkan";
			case LanguageType.Thai: return "ได้รับแล้วร้อย";
			case LanguageType.Arabic: return "تم الحصول عليها بالفعل";
			case LanguageType.Vietnamese: return "Đã giành được";
			default: return "Successfully obtained";
			}
		}
	// Short success notice for saving, the partner of LoadSuccess just above. Each of the fifteen
	// languages returns its own text, and an unlisted language gets the English literal through
	// default.
	case TextCode.SaveSuccess:
		{
			switch (lang){
				case LanguageType.English: return "Successfully saved";
				case LanguageType.Korean: return "저장하기 성공"; 
			case LanguageType.ChineseSm: return "保存成功";
			case LanguageType.ChineseTr: return "儲存成功";
			case LanguageType.Japanese: return "セーブ成功";
			case LanguageType.Spanish: return "Guardado correctamente";
			case LanguageType.Portuguese: return "Gravado com sucesso";
			case LanguageType.Russian: return "Успешно сохранено";
			case LanguageType.Italian: return "Salvato con successo";
			case LanguageType.German: return "Speichern erfolgreich";
			case LanguageType.French: return "Sauvegardé avec succès";
			case LanguageType.Indonesian: return "Berhasil disimpan";
			case LanguageType.Thai: return "บันทึกแล้ว";
			case LanguageType.Arabic: return "تم حفظها بالفعل";
			case LanguageType.Vietnamese: return "Đã lưu thành công";
			default: return "Successfully saved";
			}
		}
	// Label for the bonus given to new players. Coverage is complete for the fifteen listed
	// languages. GetText(TextCode.WelcomeBonus, LanguageType.German) returns "Willkommensbonus",
	// and any unlisted language returns "Welcome bonus" from default.
	case TextCode.WelcomeBonus:
		{
			switch (lang){
				case LanguageType.English: return "Welcome bonus";
				case LanguageType.Korean: return "신규보상"; 
			case LanguageType.ChineseSm: return "新手奖励";
			case LanguageType.ChineseTr: return "新手獎勵";
			case LanguageType.Japanese: return "新規ボーナス";
			case LanguageType.Spanish: return "Bono de bienvenida";
			case LanguageType.Portuguese: return "Bonus de boas-vindas";
			case LanguageType.Russian: return "Приветственный бонус";
			case LanguageType.Italian: return "Bonus di benvenuto";
			case LanguageType.German: return "Willkommensbonus";
			case LanguageType.French: return "Bonus de bienvenue";
			case LanguageType.Indonesian: return "Bonus pengguna baru";
			case LanguageType.Thai: return "โบนัสสำหรับมือใหม่";
			case LanguageType.Arabic: return "إضافة ترحيبية";
			case LanguageType.Vietnamese: return "Tiền thưởng mới";
			default: return "Welcome bonus";
			}
		}
		// Question asking whether to abandon the current attempt. The case label is indented one
		// level deeper than most, which is whitespace only. Unlike Quit, the English text speaks
		// of giving up rather than closing the game.
		case TextCode.QuitNow:
		{
			switch (lang){
				case LanguageType.English: return "Do you want to give up?";
				case LanguageType.Korean: return "게임을 포기하겠습니까?"; 
			case LanguageType.ChineseSm: return "要放弃游戏吗？";
			case LanguageType.ChineseTr: return "放棄遊戲嗎？";
			case LanguageType.Japanese: return "ゲームをギブアップしますか？";
			case LanguageType.Spanish: return "¿Quieres rendirte?";
			case LanguageType.Portuguese: return "Quer desistir?";
			case LanguageType.Russian: return "Хочешь сдаться?";
			case LanguageType.Italian: return "Vuoi rinunciare?";
			case LanguageType.German: return "Möchtest du aufgeben?";
			case LanguageType.French: return "Voulez-vous abandonner?";
			case LanguageType.Indonesian: return "Apakah kamu ingin menyerah?";
			case LanguageType.Thai: return "คุณต้องการยอมแพ้หรือไม่";
			case LanguageType.Arabic: return "هل تريد الاستسلام الآن؟";
			case LanguageType.Vietnamese: return "Bạn có muốn bỏ cuộc không?";
			default: return "Do you want to give up?";
			}
		}
	// Warning that deleting the game removes play data. Every entry starts with an asterisk, and
	// several languages put a space after it while others do not. These are exact literals, so any
	// UI that strips or styles the asterisk sees different first characters per language.
	case TextCode.WarningDeleteData:
		{
			switch (lang){
				case LanguageType.English: return "*Please note: If you delete the game, your play data will also be lost.";
				case LanguageType.Korean: return "*주의:게임 삭제시 플레이 데이터가 제거됩니다"; 
			case LanguageType.ChineseSm: return "*注意：删除游戏时将删除游戏数据。";
			case LanguageType.ChineseTr: return "*注意：刪除遊戲將會刪除遊戲數據。";
			case LanguageType.Japanese: return "*注意：ゲームを削除するとプレイデータも消失します。";
			case LanguageType.Spanish: return "*Importante: Si eliminas el juego, tus datos también se perderán.";
			case LanguageType.Portuguese: return "*Note: Se apagar o jogo, os seus dados de jogo serão perdidos.";
			case LanguageType.Russian: return "* Обрати внимание: если удалишь игру, твои данные в ней будут потеряны.";
			case LanguageType.Italian: return "*Attenzione: se elimini il gioco, perderai anche i tuoi dati salvati.";
			case LanguageType.German: return "* Hinweis: Wenn du das Spiel löschst, gehen auch deine Spieldaten verloren.";
			case LanguageType.French: return "*Attention : si vous supprimez le jeu, votre progression sera perdue.";
			case LanguageType.Indonesian: return "*Harap dicatat: Jika kamu menghapus game, data permainanmu juga akan hilang.";
			case LanguageType.Thai: return "*โปรดทราบว่า: หากคุณลบเกม ข้อมูลการเล่นของคุณจะสูญหาย";
			case LanguageType.Arabic: return "*يرجى ملاحظة: إذا حذفت اللعبة، ستفقد بيانات اللعب الخاصة بك كذلك.";
			case LanguageType.Vietnamese: return "*Xin lưu ý: Nếu bạn xóa trò chơi, dữ liệu chơi của bạn cũng sẽ bị mất.";
			default: return "*Please note: If you delete the game, your play data will also be lost.";
			}
		}
		// Reminder to save to the server regularly. It is one of three server-saving texts,
		// together with WarningDeleteData above and SaveTime below. Each is independent, so the
		// three must be edited together if their wording is meant to stay aligned.
		case TextCode.WarningSave:
		{
			switch (lang){
				case LanguageType.English: return "Make sure to save your data on the server regularly.";
				case LanguageType.Korean: return "주기적으로 서버에 데이터를 저장해 주세요"; 
			case LanguageType.ChineseSm: return "请周期性将数据保存至服务器。";
			case LanguageType.ChineseTr: return "請週期性儲存數據至伺服器。";
			case LanguageType.Japanese: return "周期的にサーバーにデータをセーブしてください。";
			case LanguageType.Spanish: return "Asegúrate de guardar tus datos en el servidor con frecuencia.";
			case LanguageType.Portuguese: return "Certifique-se que guarda os seus dados no servidor regularmente.";
			case LanguageType.Russian: return "Не забывай регулярно сохранять данные на сервере.";
			case LanguageType.Italian: return "Assicurati di salvare i tuoi dati sul server regolarmente.";
			case LanguageType.German: return "Vergiss nicht, deine Daten regelmäßig auf dem Server zu speichern.";
			case LanguageType.French: return "Assurez-vous de sauvegarder votre progression sur le serveur régulièrement.";
			case LanguageType.Indonesian: return "Pastikan untuk menyimpan datamu di server secara teratur.";
			case LanguageType.Thai: return "โปรดแน่ใจว่ามีการบันทึกข้อมูลของคุณบนเซิร์ฟเวอร์อยู่เสมอ";
			case LanguageType.Arabic: return "تحقق من حفظ بياناتك على الخادم بإنتظام.";
			case LanguageType.Vietnamese: return "Hãy đảm bảo lưu dữ liệu của bạn trên máy chủ thường xuyên.";
			default: return "Make sure to save your data on the server regularly.";
			}
		}
		// Label for the time of the last save. It carries no time value itself, so a caller that
		// displays the moment must append or place the formatted time next to this label. All
		// fifteen languages return a label without trailing punctuation.
		case TextCode.SaveTime:
		{
			switch (lang){
				case LanguageType.English: return "Last save";
				case LanguageType.Korean: return "최종 저장 시간"; 
			case LanguageType.ChineseSm: return "最后保存时间";
			case LanguageType.ChineseTr: return "最終儲存時間";
			case LanguageType.Japanese: return "最終セーブ時間";
			case LanguageType.Spanish: return "Última partida guardada";
			case LanguageType.Portuguese: return "Última gravação";
			case LanguageType.Russian: return "Последнее сохранение";
			case LanguageType.Italian: return "Ultimo salvataggio";
			case LanguageType.German: return "Letzter Spielstand";
			case LanguageType.French: return "Dernière sauvegarde";
			case LanguageType.Indonesian: return "Terakhir disimpan";
			case LanguageType.Thai: return "บันทึกล่าสุด";
			case LanguageType.Arabic: return "آخر حفظ";
			case LanguageType.Vietnamese: return "Lần lưu gần nhất";
			default: return "Last save";
			}
		}
	// Label for the ranked play mode. The Thai case returns the same Latin-script words as
	// English, and German returns an English-derived phrase. Both are ordinary literals, so
	// switching those languages to other text only means replacing the strings.
	case TextCode.RankMode:
		{
			switch (lang){
				case LanguageType.English: return "Rank mode";
				case LanguageType.Korean: return "랭크모드"; 
			case LanguageType.ChineseSm: return "排位模式";
			case LanguageType.ChineseTr: return "排位模式";
			case LanguageType.Japanese: return "ランクモード";
			case LanguageType.Spanish: return "Modo de Ranking";
			case LanguageType.Portuguese: return "Modo Rank";
			case LanguageType.Russian: return "Чемпионат";
			case LanguageType.Italian: return "Modalità classifica";
			case LanguageType.German: return "Ranked Mode";
			case LanguageType.French: return "Mode classé";
			case LanguageType.Indonesian: return "Mode Rank";
			case LanguageType.Thai: return "Rank mode";
			case LanguageType.Arabic: return "وضع الرتبة";
			case LanguageType.Vietnamese: return "Chế độ xếp hạng";
			default: return "Rank mode";
			}
		}
	// Label for the goal value. English and default return "Objective", while several
	// Asian-language entries name a score explicitly. The label holds no number, so the target
	// value is expected to be shown separately by whatever places this string.
	case TextCode.TargetScore:
		{
			switch (lang){
			case LanguageType.English: return "Objective";
			case LanguageType.Korean: return "목표 점수"; 
			case LanguageType.ChineseSm: return "目标分数";
			case LanguageType.ChineseTr: return "目標分數";
			case LanguageType.Japanese: return "目標スコア";
			case LanguageType.Spanish: return "Objetivo";
			case LanguageType.Portuguese: return "Objetivo";
			case LanguageType.Russian: return "Цель";
			case LanguageType.Italian: return "Obiettivo";
			case LanguageType.German: return "Ziel";
			case LanguageType.French: return "Objectif";
			case LanguageType.Indonesian: return "Tujuan";
			case LanguageType.Thai: return "วัตถุประสงค์";
			case LanguageType.Arabic: return "الهدف";
			case LanguageType.Vietnamese: return "Mục tiêu";
			default: return "Objective";
			}
		}
	// Announcement that a new group of stages has opened. Each language returns a whole sentence,
	// and none contains a placeholder, so the name of the opened group cannot be inserted into it.
	// Default repeats English.
	case TextCode.NewChapterOpen:
		{
			switch (lang){
			case LanguageType.English: return "Congratulations! You opened a new constellation";
			case LanguageType.Korean: return "축하합니다. 새로운 별자리가 오픈되었습니다"; 
			case LanguageType.ChineseSm: return "恭喜！您已解锁新的星系";
			case LanguageType.ChineseTr: return "恭喜！您已解鎖新的星系";
			case LanguageType.Japanese: return "おめでとうございます新しい星座がオープンされました";
			case LanguageType.Spanish: return "¡Felicitaciones! Una nueva constelación ha sido abierta";
			case LanguageType.Portuguese: return "Parabéns! Nova constelação aberta";
			case LanguageType.Russian: return "Поздравляем, вы открыли новое созвездие!";
			case LanguageType.Italian: return "Congratulazioni! Si è aperta una nuova costellazione!";
			case LanguageType.German: return "Glückwunsch. Neues Sternzeichen erhalten";
			case LanguageType.French: return "Félicitations! Nouvelle constellation débloquée";
			case LanguageType.Indonesian: return "Selamat! Konstelasi baru telah terbuka";
			case LanguageType.Thai: return "ยินดีด้วย คุณได้เปิดกลุ่มดาวใหม่";
			case LanguageType.Arabic: return "تهانينا. قم بفتح برج جديد";
			case LanguageType.Vietnamese: return "Chúc mừng. Bạn đã mở được chòm sao mới";
			default: return "Congratulations! You opened a new constellation";
			}
		}
	// Navigation label for advancing. All fifteen languages have a case. For example,
	// LanguageType.Japanese returns "次へ" and LanguageType.Russian returns "Далее", while an
	// unlisted language gets "Next" from default.
	case TextCode.Next:
		{
			switch (lang){
				case LanguageType.English: return "Next";
				case LanguageType.Korean: return "다음"; 
			case LanguageType.ChineseSm: return "下一个";
			case LanguageType.ChineseTr: return "下一個";
			case LanguageType.Japanese: return "次へ";
			case LanguageType.Spanish: return "Siguiente";
			case LanguageType.Portuguese: return "Próximo";
			case LanguageType.Russian: return "Далее";
			case LanguageType.Italian: return "Successivo";
			case LanguageType.German: return "Weiter";
			case LanguageType.French: return "Suivant";
			case LanguageType.Indonesian: return "Selanjutnya";
			case LanguageType.Thai: return "ต่อไป";
			case LanguageType.Arabic: return "التالي";
			case LanguageType.Vietnamese: return "Tiếp theo";
			default: return "Next";
			}
		}
	// Label shown while something loads. The English case returns "Loading", but default returns
	// "Now loading". A language without its own case therefore gets the longer two-word form, not
	// the English entry. No trailing ellipsis is included, so any animated dots must be added by
	// the caller.
	case TextCode.NowLoading:
		{
			switch (lang){
				case LanguageType.English: return "Loading";
				case LanguageType.Korean: return "로딩 중"; 
			case LanguageType.ChineseSm: return "载入中";
			case LanguageType.ChineseTr: return "載入中";
			case LanguageType.Japanese: return "ロード中";
			case LanguageType.Spanish: return "Cargando";
			case LanguageType.Portuguese: return "A carregar";
			case LanguageType.Russian: return "Загрузка";
			case LanguageType.Italian: return "Caricamento";
			case LanguageType.German: return "Wird geladen";
			case LanguageType.French: return "Chargement";
			case LanguageType.Indonesian: return "Memuat";
			case LanguageType.Thai: return "กำลังโหลด";
			case LanguageType.Arabic: return "جار التحميل";
			case LanguageType.Vietnamese: return "Đang tải";
			default: return "Now loading";
			}
		}
	// Label to start playing. It is separate from StartGame further down, which holds longer
	// phrasing for the same idea in most languages. The ChineseSm and ChineseTr entries here
	// return the word for game rather than a verb, which is simply what these literals contain.
	case TextCode.Play:
		{
			switch (lang){
				case LanguageType.English: return "Play";
				case LanguageType.Korean: return "플레이"; 
			case LanguageType.ChineseSm: return "游戏";
			case LanguageType.ChineseTr: return "遊戲";
			case LanguageType.Japanese: return "プレイ";
			case LanguageType.Spanish: return "Jugar";
			case LanguageType.Portuguese: return "Jogar";
			case LanguageType.Russian: return "Играть";
			case LanguageType.Italian: return "Gioca";
			case LanguageType.German: return "Spielen";
			case LanguageType.French: return "Jouer";
			case LanguageType.Indonesian: return "Mainkan";
			case LanguageType.Thai: return "เล่น";
			case LanguageType.Arabic: return "لعب";
			case LanguageType.Vietnamese: return "Chơi";
			default: return "Play";
			}
		}
	// Title line of the game. Each language returns its own transliteration of the title followed
	// by an exclamation mark in most cases. Default matches English, so a language added to the
	// enum without a case here would show the English title.
	case TextCode.TitleText:
		{
			switch (lang){
				case LanguageType.English: return "Pokki rescue mission!";
				case LanguageType.Korean: return "포키 구출 대작전!"; 
			case LanguageType.ChineseSm: return "拯救布奇大作战";
			case LanguageType.ChineseTr: return "拯救布奇大作戰";
			case LanguageType.Japanese: return "ポッキー救出ミッション！";
			case LanguageType.Spanish: return "¡Misión al Rescate de Pokkies!";
			case LanguageType.Portuguese: return "Pokki: missão de resgate!";
			case LanguageType.Russian: return "Миссия по спасению Покки!";
			case LanguageType.Italian: return "Missione di soccorso per Pokki!";
			case LanguageType.German: return "Pokki-Rettungsmission!";
			case LanguageType.French: return "Mission de sauvetage des Pokkis!";
			case LanguageType.Indonesian: return "Misi menyelamatkan Pokki!";
			case LanguageType.Thai: return "ภารกิจช่วยเหลือโพกี้!";
			case LanguageType.Arabic: return "مهمة إنقاذ البوكي!";
			case LanguageType.Vietnamese: return "Nhiệm vụ giải cứu Pokki!";
			default: return "Pokki rescue mission!";
			}
		}
	// Name of the hammer item. Its description lives in ItemHammerText below under a separate
	// code, so a name change here does not alter the description text. The Thai literal is the
	// same kind of ordinary string as the others and is returned as written.
	case TextCode.ItemHammer:
		{
			switch (lang){
				case LanguageType.English: return "Hammer";
				case LanguageType.Korean: return "망치"; 
			case LanguageType.ChineseSm: return "锤子";
			case LanguageType.ChineseTr: return "錘子";
			case LanguageType.Japanese: return "ハンマー";
			case LanguageType.Spanish: return "Martillo";
			case LanguageType.Portuguese: return "Martelo";
			case LanguageType.Russian: return "Молот";
			case LanguageType.Italian: return "Martello";
			case LanguageType.German: return "Hammer";
			case LanguageType.French: return "Marteau";
			case LanguageType.Indonesian: return "Palu";
			case LanguageType.Thai: return "ค้อนน";
			case LanguageType.Arabic: return "مطرقة";
			case LanguageType.Vietnamese: return "Búa";
			default: return "Hammer";
			}
		}
	// Name of the rainbow item. Its description is ItemRainbowText. The ChineseSm and ChineseTr
	// entries are the same characters, which is allowed because each case has its own return.
	case TextCode.ItemRainbow:
		{
			switch (lang){
				case LanguageType.English: return "Rainbow";
				case LanguageType.Korean: return "무지개"; 
			case LanguageType.ChineseSm: return "彩虹";
			case LanguageType.ChineseTr: return "彩虹";
			case LanguageType.Japanese: return "虹";
			case LanguageType.Spanish: return "Arcoiris";
			case LanguageType.Portuguese: return "Arco-íris";
			case LanguageType.Russian: return "Радуга";
			case LanguageType.Italian: return "Arcobaleno";
			case LanguageType.German: return "Regenbogen";
			case LanguageType.French: return "Arc-en-ciel";
			case LanguageType.Indonesian: return "Pelangi";
			case LanguageType.Thai: return "สายรุ้ง";
			case LanguageType.Arabic: return "قوس قزح";
			case LanguageType.Vietnamese: return "Cầu vồng";
			default: return "Rainbow";
			}
		}
	// Name of the colour-clearing item. The Vietnamese literal ends with a trailing space that the
	// other entries lack. That space is returned to the caller as part of the name and affects
	// width or concatenation for that language only.
	case TextCode.ItemColorLight:
		{
			switch (lang){
				case LanguageType.English: return "Color Lightning";
				case LanguageType.Korean: return "컬러 번개"; 
			case LanguageType.ChineseSm: return "彩色闪电";
			case LanguageType.ChineseTr: return "彩色閃電";
			case LanguageType.Japanese: return "カラー稲妻";
			case LanguageType.Spanish: return "Luz de colores";
			case LanguageType.Portuguese: return "Relâmpago colorido";
			case LanguageType.Russian: return "Цветная молния";
			case LanguageType.Italian: return "Fulmine colorato";
			case LanguageType.German: return "Farbblitz";
			case LanguageType.French: return "Éclair coloré";
			case LanguageType.Indonesian: return "Kilat Warna";
			case LanguageType.Thai: return "ระเบิดสายฟ้าสี";
			case LanguageType.Arabic: return "برق ملون";
			case LanguageType.Vietnamese: return "Sét màu ";
			default: return "Color Lightning";
			}
		}
	// Name of the bomb item. Every listed language returns its word for bomb, but default returns
	// "Magic Marble". A language without its own case therefore sees a different item name from
	// English. The item's description is in ItemBombText.
	case TextCode.ItemBomb:
		{
			switch (lang){
				case LanguageType.English: return "Bomb";
				case LanguageType.Korean: return "폭탄"; 
			case LanguageType.ChineseSm: return "炸弹";
			case LanguageType.ChineseTr: return "炸彈";
			case LanguageType.Japanese: return "ボム";
			case LanguageType.Spanish: return "Bomba";
			case LanguageType.Portuguese: return "Bomba";
			case LanguageType.Russian: return "Бомба";
			case LanguageType.Italian: return "Bomba";
			case LanguageType.German: return "Bombe";
			case LanguageType.French: return "Bombe";
			case LanguageType.Indonesian: return "Bom";
			case LanguageType.Thai: return "ระเบิด";
			case LanguageType.Arabic: return "قنبلة";
			case LanguageType.Vietnamese: return "Bom";
			default: return "Magic Marble";
			}
		}
		// Description for the hammer item, shown with the name from ItemHammer. English and
		// default are identical. The text mentions removing one item, but that number is part of
		// the literal and is not tied to any value in this method.
		case TextCode.ItemHammerText:
		{
			switch (lang){
				case LanguageType.English: return "If you remove 1 item, the number of links decreases.";
				case LanguageType.Korean: return "1개의 아이템을 없애주며 링크수를 줄여줍니다."; 
			case LanguageType.ChineseSm: return "消除1个道具，减少连数。";
			case LanguageType.ChineseTr: return "消除1個道具，減少連結數。";
			case LanguageType.Japanese: return "1個のアイテムを消してリンク数が減るよ。";
			case LanguageType.Spanish: return "Si eliminas 1 elemento, el número de enlaces se reduce.";
			case LanguageType.Portuguese: return "Se remover 1 item, o número de ligações diminui.";
			case LanguageType.Russian: return "Если уберешь 1 предмет, количество цепочек уменьшится.";
			case LanguageType.Italian: return "Se rimuovi 1 oggetto, il numero di collegamenti diminuisce.";
			case LanguageType.German: return "Wenn du 1 Objekt entfernst, gibt es weniger Kombinationen.";
			case LanguageType.French: return "Si vous retirez un objet, le nombre de liens diminue.";
			case LanguageType.Indonesian: return "Jika kamu menghapus 1 item, jumlah tautan menurun.";
			case LanguageType.Thai: return "ถ้าคุณลบไอเท็ม 1 ไอเท็ม ลิงก์จะลดลง";
			case LanguageType.Arabic: return "إذا حذفت عنصر واحد، سيقل عدد الروابط.";
			case LanguageType.Vietnamese: return "Nếu bạn xóa 1 vật, số lượng liên kết sẽ giảm.";
			default: return "If you remove 1 item, the number of links decreases.";
			}
		}
	// Description for the rainbow item. All fifteen languages are covered and default equals
	// English. The nouns inside the literals are fixed wording, so renaming the board pieces
	// elsewhere in the game would require editing each entry here.
	case TextCode.ItemRainbowText:
		{
			switch (lang){
				case LanguageType.English: return "Match the separated Fruits.";
				case LanguageType.Korean: return "서로 떨어진 과일들을 연결시켜줍니다"; 
			case LanguageType.ChineseSm: return "连接掉落的水果。";
			case LanguageType.ChineseTr: return "連接掉落的水果。";
			case LanguageType.Japanese: return "離れている果実をつなげてくれるよ。";
			case LanguageType.Spanish: return "Une los Frutas separados.";
			case LanguageType.Portuguese: return "Conecte os frutas separados.";
			case LanguageType.Russian: return "Соедини разлученных фрукты.";
			case LanguageType.Italian: return "Unisci gli frutta separati.";
			case LanguageType.German: return "Kombiniere die voneinander getrennten Früchte.";
			case LanguageType.French: return "Associez les fruits séparés.";
			case LanguageType.Indonesian: return "Pasangkan buah-buahan yang terpisah.";
			case LanguageType.Thai: return "จับคู่ ผลไม้ ที่อยู่ห่างกัน";
			case LanguageType.Arabic: return "وفق ثمار منفصلة.";
			case LanguageType.Vietnamese: return "Ghép trái cây bị chia cắt.";
			default: return "Match the separated Fruits.";
			}
		}
	// Description for the colour-clearing item. The German literal uses a different noun for the
	// board pieces than the English one. Each string is independent, so aligning the wording means
	// editing that single case.
	case TextCode.ItemColorLightText:
		{
			switch (lang){
				case LanguageType.English: return "Remove all of the same color.";
				case LanguageType.Korean: return "선택한 색을 전부 없애줍니다"; 
			case LanguageType.ChineseSm: return "消除所有选择的颜色。";
			case LanguageType.ChineseTr: return "消除所有選擇的顏色。";
			case LanguageType.Japanese: return "選択した色を全部消してくれるよ。";
			case LanguageType.Spanish: return "Elimina todos los del mismo color.";
			case LanguageType.Portuguese: return "Remova todos os da mesma cor.";
			case LanguageType.Russian: return "Убери все предметы одинакового цвета.";
			case LanguageType.Italian: return "Rimuovi tutti quelli dello stesso colore.";
			case LanguageType.German: return "Entferne alle Spookiz derselben Farbe.";
			case LanguageType.French: return "Supprimez tous ceux de la même couleur.";
			case LanguageType.Indonesian: return "Hilangkan semua warna yang sama.";
			case LanguageType.Thai: return "ลบสีเดียวกันทั้งหมด";
			case LanguageType.Arabic: return "أزل الجميع من نفس اللون.";
			case LanguageType.Vietnamese: return "Loại bỏ tất cả khối cùng màu.";
			default: return "Remove all of the same color.";
			}
		}
	// Description for the bomb item. The Korean literal begins with a space before its first word,
	// so that language's result has a leading space that the others do not. All other languages
	// start directly with text.
	case TextCode.ItemBombText:
		{
			switch (lang){
				case LanguageType.English: return "Remove all items on the screen.";
				case LanguageType.Korean: return " 화면의 모든 아이템을 전부 없애줍니다."; 
			case LanguageType.ChineseSm: return "消除画面上所有道具。";
			case LanguageType.ChineseTr: return "消除畫面上所有道具。";
			case LanguageType.Japanese: return "画面のアイテムを全部消してくれるよ。";
			case LanguageType.Spanish: return "Elimina todos los elementos de la pantalla.";
			case LanguageType.Portuguese: return "Remova todos os itens no ecrã.";
			case LanguageType.Russian: return "Убери все предметы на экране.";
			case LanguageType.Italian: return "Rimuovi tutti gli oggetti sullo schermo.";
			case LanguageType.German: return "Entferne alle Objekte auf dem Bildschirm.";
			case LanguageType.French: return "Supprimez tous les objets de l'écran.";
			case LanguageType.Indonesian: return "Hilangkan semua item pada layar.";
			case LanguageType.Thai: return "ลบไอเท็มทั้งหมดบนหน้าจอ";
			case LanguageType.Arabic: return "أزل كافة العناصر الظاهرة على الشاشة.";
			case LanguageType.Vietnamese: return "Xóa tất cả mọi thứ trên màn hình.";
			default: return "Remove all items on the screen.";
			}
		}
	// Prompt to pick a target. SelectItem, SelectBreakBall and SelectReplaceBall return identical
	// literals for every language and for default. They are three independent copies, so changing
	// one does not change the others even though they currently read the same.
	case TextCode.SelectItem:
		{
			switch (lang){
			case LanguageType.English: return "Select a target.";
			case LanguageType.Korean: return "사용할 대상을 선택하세요"; 
			case LanguageType.ChineseSm: return "请选择要使用的对象。";
			case LanguageType.ChineseTr: return "請選擇要使用的對象。";
			case LanguageType.Japanese: return "使用するターゲットを選択してね。";
			case LanguageType.Spanish: return "Selecciona un objetivo.";
			case LanguageType.Portuguese: return "Selecione um alvo.";
			case LanguageType.Russian: return "Выбери цель.";
			case LanguageType.Italian: return "Seleziona un bersaglio.";
			case LanguageType.German: return "Wähle ein Ziel.";
			case LanguageType.French: return "Choisissez une cible.";
			case LanguageType.Indonesian: return "Pilih sebuah target.";
			case LanguageType.Thai: return "เลือกเป้าหมาย";
			case LanguageType.Arabic: return "حدد هدف.";
			case LanguageType.Vietnamese: return "Chọn mục tiêu.";
			default: return "Select a target.";
			}
		}
	// Second of the three identical target prompts. Its literals match SelectItem line for line
	// today. A separate code exists, so a caller using this one can later get different wording
	// without affecting SelectItem or SelectReplaceBall.
	case TextCode.SelectBreakBall:
		{
			switch (lang){
				case LanguageType.English: return "Select a target.";
				case LanguageType.Korean: return "사용할 대상을 선택하세요"; 
			case LanguageType.ChineseSm: return "请选择要使用的对象。";
			case LanguageType.ChineseTr: return "請選擇要使用的對象。";
			case LanguageType.Japanese: return "使用するターゲットを選択してね。";
			case LanguageType.Spanish: return "Selecciona un objetivo.";
			case LanguageType.Portuguese: return "Selecione um alvo.";
			case LanguageType.Russian: return "Выбери цель.";
			case LanguageType.Italian: return "Seleziona un bersaglio.";
			case LanguageType.German: return "Wähle ein Ziel.";
			case LanguageType.French: return "Choisissez une cible.";
			case LanguageType.Indonesian: return "Pilih sebuah target.";
			case LanguageType.Thai: return "เลือกเป้าหมาย";
			case LanguageType.Arabic: return "حدد هدف.";
			case LanguageType.Vietnamese: return "Chọn mục tiêu.";
			default: return "Select a target.";
			}
		}
		// Third copy of the target prompt, identical to SelectItem and SelectBreakBall in every
		// language and in default. Its outer case label is indented more than most, which is
		// whitespace only.
		case TextCode.SelectReplaceBall:
		{
			switch (lang){
				case LanguageType.English: return "Select a target.";
				case LanguageType.Korean: return "사용할 대상을 선택하세요"; 
			case LanguageType.ChineseSm: return "请选择要使用的对象。";
			case LanguageType.ChineseTr: return "請選擇要使用的對象。";
			case LanguageType.Japanese: return "使用するターゲットを選択してね。";
			case LanguageType.Spanish: return "Selecciona un objetivo.";
			case LanguageType.Portuguese: return "Selecione um alvo.";
			case LanguageType.Russian: return "Выбери цель.";
			case LanguageType.Italian: return "Seleziona un bersaglio.";
			case LanguageType.German: return "Wähle ein Ziel.";
			case LanguageType.French: return "Choisissez une cible.";
			case LanguageType.Indonesian: return "Pilih sebuah target.";
			case LanguageType.Thai: return "เลือกเป้าหมาย";
			case LanguageType.Arabic: return "حدد هدف.";
			case LanguageType.Vietnamese: return "Chọn mục tiêu.";
			default: return "Select a target.";
			}
		}
		// Message that no further matches are possible. Every language has a literal and default
		// equals English. The text holds no count, so it reads the same whether the board is empty
		// or merely has no valid pairings.
		case TextCode.NoConnectBall:
		{
			switch (lang){
				case LanguageType.English: return "Nothing left to match.";
				case LanguageType.Korean: return "더 이상 연결할 것 이 없습니다."; 
			case LanguageType.ChineseSm: return "无法继续连接。";
			case LanguageType.ChineseTr: return "無法繼續連接。";
			case LanguageType.Japanese: return "これ以上つなげるのがないよ。";
			case LanguageType.Spanish: return "No queda nada que unir.";
			case LanguageType.Portuguese: return "Não resta nada para conectar.";
			case LanguageType.Russian: return "Нечего соединять.";
			case LanguageType.Italian: return "Non resta niente da abbinare.";
			case LanguageType.German: return "Keine Kombinationsmöglichkeiten mehr.";
			case LanguageType.French: return "Aucune combinaison possible.";
			case LanguageType.Indonesian: return "Tidak ada yang tersisa untuk dipasangkan.";
			case LanguageType.Thai: return "ไม่มีอะไรเหลือให้จับคู่แล้ว";
			case LanguageType.Arabic: return "لم يتبق شيء للتوصيل.";
			case LanguageType.Vietnamese: return "Không còn lại gì để ghép.";
			default: return "Nothing left to match.";
			}
		}
		// Notice that a new item can be used. It names no specific item, so any item name has to
		// be shown separately, for example by combining it with ItemHammer or ItemRainbow text at
		// the call site.
		case TextCode.NewItem:
		{
			switch (lang){
				case LanguageType.English: return "New item now available";
				case LanguageType.Korean: return "새로운 아이템을 사용할 수 있습니다"; 
			case LanguageType.ChineseSm: return "可以使用新的道具了";
			case LanguageType.ChineseTr: return "可以使用新的道具了";
			case LanguageType.Japanese: return "新しいアイテムを使用することができます";
			case LanguageType.Spanish: return "Nuevo artículo disponible";
			case LanguageType.Portuguese: return "Um novo item está disponível";
			case LanguageType.Russian: return "В ваше пользование поступил новый предмет";
			case LanguageType.Italian: return "E' disponibile un nuovo oggetto";
			case LanguageType.German: return "Ein neues Item kann jetzt verwendet werden";
			case LanguageType.French: return "Nouvel objet à utiliser disponible";
			case LanguageType.Indonesian: return "Item baru telah tersedia sekarang";
			case LanguageType.Thai: return "สามารถใช้ไอเทมใหม่ได้แล้ว";
			case LanguageType.Arabic: return "عنصر جديد متاح الآن";
			case LanguageType.Vietnamese: return "Đã có mặt hàng mới";
			default: return "New item now available";
			}
		}
		// Instruction to match at least the displayed number. English and default differ here:
		// English names fruits, while default names a different kind of piece. A language without
		// its own case gets the default noun, not the English one. Several entries also use the
		// different noun, so the wording is not uniform across languages.
		case TextCode.ConnectMore:
		{
			switch (lang){
				case LanguageType.English: return "Match the shown number of fruits.";
				case LanguageType.Korean: return "정해진 수 이상의 과일을 연결해주세요"; 
			case LanguageType.ChineseSm: return "连接固定数量以上的水果。";
			case LanguageType.ChineseTr: return "連接固定數量以上的妖怪。";
			case LanguageType.Japanese: return "既定の数以上の果実をつなげてね。";
			case LanguageType.Spanish: return "Une el número mostrado de frutas.";
			case LanguageType.Portuguese: return "Conecte o número apresentado de frutas.";
			case LanguageType.Russian: return "Соедини указанное число Spookiz.";
			case LanguageType.Italian: return "Abbina il numero di Spookiz mostrato.";
			case LanguageType.German: return "Kombiniere die angezeigte Anzahl Spookiz.";
			case LanguageType.French: return "Associez le nombre de Spookiz indiqué.";
			case LanguageType.Indonesian: return "Pasangkan nomor yang ditampilkan Spookiz.";
			case LanguageType.Thai: return "จับคู่ Spookiz ตามจำนวนที่ปรากฏ";
			case LanguageType.Arabic: return "وصل العدد الظاهر من Spookiz.";
			case LanguageType.Vietnamese: return "Ghép số Spookiz được hiển thị.";
			default: return "Match the shown number of Spookiz.";
			}
		}
	// Heading for choosing a language. It is separate from the Language code just below, which
	// returns each language's own name. Together they suit a picker, with this heading plus one
	// Language string per choice.
	case TextCode.LanguageSelect:
		{
			switch (lang){
			case LanguageType.English: return "Language select";
			case LanguageType.Korean: return "언어선택"; 
			case LanguageType.ChineseSm: return "选择语言";
			case LanguageType.ChineseTr: return "選擇語言";
			case LanguageType.Japanese: return "言語選択";
			case LanguageType.Spanish: return "Selección de idioma";
			case LanguageType.Portuguese: return "Seleção de idioma";
			case LanguageType.Russian: return "Выбор языка";
			case LanguageType.Italian: return "Selezione lingua";
			case LanguageType.German: return "Sprache wählen";
			case LanguageType.French: return "Choix de la langue";
			case LanguageType.Indonesian: return "Pilih bahasa";
			case LanguageType.Thai: return "เลือกภาษา";
			case LanguageType.Arabic: return "تحديد اللغة";
			case LanguageType.Vietnamese: return "Chọn ngôn ngữ";
			default: return "Language select";
			}
		}
		// Returns each language's name written in that language, for example "Deutsch" for German
		// and "日本語" for Japanese. Because the entry depends on lang, asking
		// GetText(TextCode.Language, l) for each LanguageType l yields a list of self-names. An
		// unlisted value gets "English".
		case TextCode.Language:
		{
			switch (lang){
				case LanguageType.English: return "English";
				case LanguageType.Korean: return "한국어"; 
			case LanguageType.ChineseSm: return "简体中文";
			case LanguageType.ChineseTr: return "繁體中文";
			case LanguageType.Japanese: return "日本語";
			case LanguageType.Spanish: return "Español";
			case LanguageType.Portuguese: return "Português";
			case LanguageType.Russian: return "Русский";
			case LanguageType.Italian: return "Italiano";
			case LanguageType.German: return "Deutsch";
			case LanguageType.French: return "Français";
			case LanguageType.Indonesian: return "Indonesia";
			case LanguageType.Thai: return "ไทย";
			case LanguageType.Arabic: return "العربية";
			case LanguageType.Vietnamese: return "Tiếng Việt";
			default: return "English";
			}
		}
		// Instruction for the timed mode. Every entry contains an escaped \n, which turns into a
		// real line break in the returned string, so the text spans two lines wherever newlines
		// are honoured. The 60 is literal text, not computed, so a different time limit must be
		// typed into all fifteen entries and the default.
		case TextCode.TimeMode:
		{
			switch (lang){
				// The \n escape splits the English result into "Clear in under 60 sec" and "Hurry
				// up!" on separate lines. Dropping it would join both sentences on one line.
				case LanguageType.English: return "Clear in under 60 sec\nHurry up!";
				case LanguageType.Korean: return "60초 타임모드예요.\n서두르세요!"; 
			case LanguageType.ChineseSm: return "60秒时间模式\n赶快行动!";
			case LanguageType.ChineseTr: return "60秒時間模式!\n趕快行動吧!";
			case LanguageType.Japanese: return "60秒タイムアタックだよ\n急いでね！";
			case LanguageType.Spanish: return "Este es el modo 60 segundos.\n¡Rápido!";
			case LanguageType.Portuguese: return "Este é o Modo de Tempo de 60 segundos.\nDepressa!";
			case LanguageType.Russian: return "Действует режим игры «60 секунд».\nПоспеши!";
			case LanguageType.Italian: return "Questa è la modalità a tempo 60 Secondi.\nSbrigati!";
			case LanguageType.German: return "Das ist der 60-Sekunden-Zeitmodus.\nBeeilung!";
			case LanguageType.French: return "Il s'agit du mode chrono 60 secondes.\nVite!";
			case LanguageType.Indonesian: return "Ini adalah Mode Waktu 60 Detik.\nBergegaslah!";
			case LanguageType.Thai: return "คุณมีเวลาแค่ 60 วินาทีในโหมดนี้\nเร็วเข้า!";
			case LanguageType.Arabic: return "هذا وضع محدد بـ 60 ثانية.\nأسرع!";
			case LanguageType.Vietnamese: return "Đây là chế độ thời gian 60 giây.\nNhanh nào!";
			default: return "Clear in under 60 sec\nHurry up!";
			}
		}
	// Explanation that a stage chains two missions. Most translations state the count of two
	// explicitly, while English and default only say another mission follows. That count is part
	// of each literal and is not derived from any argument.
	case TextCode.ChainMission:
		{
			switch (lang){
				case LanguageType.English: return "There will be another mission after the first one";
				case LanguageType.Korean: return "2개의 미션이 연속으로 나오는 스테이지예요!"; 
			case LanguageType.ChineseSm: return "连续出现2个任务的关卡！";
			case LanguageType.ChineseTr: return "2個任務連續進行的關卡！";
			case LanguageType.Japanese: return "二つのミッションが連続で出現するステージだよ！";
			case LanguageType.Spanish: return "¡En esta fase tienes que completar 2 misiones seguidas!";
			case LanguageType.Portuguese: return "Neste nível, é necessário completar 2 missões seguidas!";
			case LanguageType.Russian: return "На этом уровне нужно выполнить 2 задания подряд!";
			case LanguageType.Italian: return "In questo livello devi completare 2 missioni consecutive!";
			case LanguageType.German: return "In diesem Level musst du 2 Missionen hintereinander schaffen!";
			case LanguageType.French: return "Dans ce niveau, vous devez terminer 2 missions d'affilée!";
			case LanguageType.Indonesian: return "Pada tahap ini, Anda harus menyelesaikan 2 misi berturut-turut!";
			case LanguageType.Thai: return "ในด่านนี้ คุณต้องทำ 2 ภารกิจให้สำเร็จในครั้งเดียว ";
			case LanguageType.Arabic: return "في هذه المرحلة، عليك أن تنهي مهمتين في صف!";
			case LanguageType.Vietnamese: return "Ở màn chơi này, bạn phải hoàn thành 2 nhiệm vụ liên tiếp!";
			default: return "There will be another mission after the first one";
			}
		}
	// First tutorial line, about gathering the shown number of pieces. The Spanish literal opens
	// with an inverted exclamation mark and has no closing mark, and the Thai literal uses a
	// different noun; both are returned exactly as written.
	case TextCode.Tutorial1:
		{
			switch (lang){
				case LanguageType.English: return "Gather the shown number of fruits!";
				case LanguageType.Korean: return "제시한 숫자의 과일을 모아 주세요!"; 
			case LanguageType.ChineseSm: return "收集提示数字的水果！";
			case LanguageType.ChineseTr: return "收集所提示數量的水果！";
			case LanguageType.Japanese: return "表示された数字の果実を集めてね！";
			case LanguageType.Spanish: return "¡Reúne el número de frutas necesario";
			case LanguageType.Portuguese: return "Reúne a quantidade indicada de frutas!";
			case LanguageType.Russian: return "Собери указанное число фрукты!";
			case LanguageType.Italian: return "Riunisci il numero di frutta mostrato.";
			case LanguageType.German: return "Sammle die angezeigte Anzahl Früchte!";
			case LanguageType.French: return "Reliez le nombre de fruits indiqué !";
			case LanguageType.Indonesian: return "Kumpulkan jumlah buah-buahan seperti yang ditampilkan!";
			case LanguageType.Thai: return "รวบรวมให้เท่ากับตัวเลขที่แสดงของสปูกีส์!";
			case LanguageType.Arabic: return "اجمع الرقم الموضح من ثمار!";
			case LanguageType.Vietnamese: return "Thu thập con số hiển thị của trái cây!";
			default: return "Gather the shown number of fruits!";
			}
		}
	// Tutorial line urging long connections for score. All fifteen languages plus the default are
	// present. The English and default strings are identical, so an unlisted language shows the
	// English sentence.
	case TextCode.Tutorial2:
		{
			switch (lang){
				case LanguageType.English: return "Connect as many as you can for a high score!";
				case LanguageType.Korean: return "더 많이 연결해 보세요! 더 큰 점수를 얻을 수 있어요!"; 
			case LanguageType.ChineseSm: return "连接更多！获取更高的分数！";
			case LanguageType.ChineseTr: return "連接更多！獲得更高分！";
			case LanguageType.Japanese: return "もっとたくさんつなげてハイスコアを目指そう！";
			case LanguageType.Spanish: return "¡Une tantos como puedas para conseguir una puntuación alta!";
			case LanguageType.Portuguese: return "Combina o maior número possível para conseguires altas pontuações!";
			case LanguageType.Russian: return "Соедини как можно больше мордочек, чтобы побить рекорд!";
			case LanguageType.Italian: return "Collegane il più possibile per ottenere un punteggio elevato!";
			case LanguageType.German: return "Kombiniere so viele du kannst, um dir den Highscore zu holen!";
			case LanguageType.French: return "Reliez-en autant que possible pour un meilleur score!";
			case LanguageType.Indonesian: return "Hubungkan sebanyak yang kamu bisa untuk mencapai skor tinggi!";
			case LanguageType.Thai: return "เชื่อมโยงให้มากที่สุดเท่าที่คุณจะทำได้เพื่อคะแนนสูงสุด!";
			case LanguageType.Arabic: return "وصل أكثر لتحقيق نتائج عالية!";
			case LanguageType.Vietnamese: return "Kết nối nhiều nhất có thể để đạt được điểm số cao!";
			default: return "Connect as many as you can for a high score!";
			}
		}
	// Tutorial line tying connection length to the first special piece. The range 6~7 is typed
	// into each literal. Some languages write it with a tilde and others write "6 or 7", so the
	// range has to be updated in every entry if it changes.
	case TextCode.Tutorial3:
		{
			switch (lang){
			case LanguageType.English: return "If you connect 6~7 of the same color, you can create a Blue Magic Marble!";
			case LanguageType.Korean: return "같은색을 6~7개 연결하면 파랑색 폭탄이 생겨요!"; 
			case LanguageType.ChineseSm: return "连接6~7个相同颜色就可以形成蓝色炸弹！";
			case LanguageType.ChineseTr: return "連接6~7個相同顏色，形成藍色炸彈！";
			case LanguageType.Japanese: return "同じ色を6~7個とつなげると青ボムができるよ！";
			case LanguageType.Spanish: return "¡Si unes 6~7 del mismo color, podrás crear una bomba Azul!";
			case LanguageType.Portuguese: return "Se combinares 6~7 da mesma cor, podes criar uma bomba Azul!";
			case LanguageType.Russian: return "Соединив 6или 7объектов одного цвета, ты создашь бомбу «Синяя»!";
			case LanguageType.Italian: return "Se ne abbini 6 o 7 dello stesso colore, puoi creare una bomba Blu!";
			case LanguageType.German: return "Wenn du 6 oder 7 der gleichen Farbe verbindest, kannst du die folgende Art Bomben herstellen: Blau...";
			case LanguageType.French: return "Si vous en reliez 6 ou 7 de la même couleur, vous pouvez créer une bombe Bleue!";
			case LanguageType.Indonesian: return "Jika kamu menghubungkan 6 atau 7 warna yang sama, kamu bisa membuat bom Biru!";
			case LanguageType.Thai: return "หากคุณเชื่อมโยงได้ 6 หรือ 7 ของสีเดียวกัน คุณสามารถสร้างระเบิด น้ำเงิน  ได้!";
			case LanguageType.Arabic: return "إذا وصلت 6 أو 7 من نفس اللون، يمكنك إنشاء أزرق قنبلة!";
			case LanguageType.Vietnamese: return "Nếu kết nối được 6 hoặc 7 ô cùng màu, bạn có thể tạo một quả bom Xanh!";
			default: return "If you connect 6~7 of the same color, you can create a Blue Magic Marble!";
			}
		}
	// Tutorial line for the next range, 8~9, written with a tilde in some entries and as words in
	// others. As in Tutorial3, the numbers are literal text with no link to game values in this
	// method.
	case TextCode.Tutorial4:
		{
			switch (lang){
				case LanguageType.English: return "If you connect 8~9 of the same color, you can create a Orange Magic Marble!";
				case LanguageType.Korean: return "같은색을 8~9개 연결하면 주황색 폭탄이 생겨요!"; 
			case LanguageType.ChineseSm: return "连接8~9个相同颜色就可以形成橙色炸弹！";
			case LanguageType.ChineseTr: return "連接8~9個相同顏色，形成橙色炸彈！";
			case LanguageType.Japanese: return "同じ色を8~9個とつなげるとオレンジボムができるよ！";
			case LanguageType.Spanish: return "¡Si unes 8~9 del mismo color, podrás crear una bomba Naranja!";
			case LanguageType.Portuguese: return "Se combinares 8~9 da mesma cor, podes criar uma bomba Laranja!";
			case LanguageType.Russian: return "Соединив 8или 9объектов одного цвета, ты создашь бомбу «Оранжевая»!";
			case LanguageType.Italian: return "Se ne abbini 8 o 9 dello stesso colore, puoi creare una bomba Arancione!";
			case LanguageType.German: return "Wenn du 8 oder 9 der gleichen Farbe verbindest, kannst du die folgende Art Bomben herstellen: Orange…";
			case LanguageType.French: return "Si vous en reliez 8ou9 de la même couleur, vous pouvez créer une bombe Orange!";
			case LanguageType.Indonesian: return "Jika kamu menghubungkan 8 atau 9 warna yang sama, kamu bisa membuat bom Jingga!";
			case LanguageType.Thai: return "หากคุณเชื่อมโยงได้ 8 หรือ 9 ของสีเดียวกัน คุณสามารถสร้างระเบิด ส้ม  ได้!";
			case LanguageType.Arabic: return "إذا وصلت 8 أو 9 من نفس اللون، يمكنك إنشاء برتقالي قنبلة!";
			case LanguageType.Vietnamese: return "Nếu kết nối được 8 hoặc 9 ô cùng màu, bạn có thể tạo một quả bom Cam!";
			default: return "If you connect 8~9 of the same color, you can create a Orange Magic Marble!";
			}
		}
	// Tutorial line for the 10~14 range. Several languages spell it as "10 or 14" rather than a
	// range. That is only what those literals contain, since GetText returns the stored text
	// without interpreting it.
	case TextCode.Tutorial5:
		{
			switch (lang){
				case LanguageType.English: return "If you connect 10~14 of the same color, you can create a Purple Magic Marble!";
				case LanguageType.Korean: return "같은색을 10~14개 연결하면 보라색 폭탄이 생겨요!"; 
			case LanguageType.ChineseSm: return "连接10~14个相同颜色就可以形成紫色炸弹！";
			case LanguageType.ChineseTr: return "連接10~14個相同顏色，形成紫色炸彈！";
			case LanguageType.Japanese: return "同じ色を10~14個とつなげると紫ボムができるよ！";
			case LanguageType.Spanish: return "¡Si unes 10~14 del mismo color, podrás crear una bomba Morado!";
			case LanguageType.Portuguese: return "Se combinares 10~14 da mesma cor, podes criar uma bomba  Roxo!";
			case LanguageType.Russian: return "Соединив 10или 14объектов одного цвета, ты создашь бомбу «Фиолетовая»!";
			case LanguageType.Italian: return "Se ne abbini 10 o 14 dello stesso colore, puoi creare una bomba Viola!";
			case LanguageType.German: return "Wenn du 10 oder 14 der gleichen Farbe verbindest, kannst du die folgende Art Bomben herstellen: Lila…";
			case LanguageType.French: return "Si vous en reliez 10ou14 de la même couleur, vous pouvez créer une bombe Violette!";
			case LanguageType.Indonesian: return "Jika kamu menghubungkan 10 atau 14 warna yang sama, kamu bisa membuat bom Ungu!";
			case LanguageType.Thai: return "หากคุณเชื่อมโยงได้ 10 หรือ 14 ของสีเดียวกัน คุณสามารถสร้างระเบิด ม่วง ได้!";
			case LanguageType.Arabic: return "إذا وصلت 10 أو 14 من نفس اللون، يمكنك إنشاء  أرجواني قنبلة!";
			case LanguageType.Vietnamese: return "Nếu kết nối được 10 hoặc 14 ô cùng màu, bạn có thể tạo một quả bom Tím!";
			default: return "If you connect 10~14 of the same color, you can create a Purple Magic Marble!";
			}
		}
		// Tutorial line for connections of fifteen or more. English says "more than 15", while
		// most other entries write "15+". The texts differ in form, but each is a fixed literal
		// that is returned unchanged.
		case TextCode.Tutorial6:
		{
			switch (lang){
				case LanguageType.English: return "If you connect more than 15 of the same color, you can create a Super Magic Marble!";
				case LanguageType.Korean: return "같은색을 15개 이상 연결하면 슈퍼폭탄이 생겨요!"; 
			case LanguageType.ChineseSm: return "连接15+个相同颜色就可以形成超级炸弹！";
			case LanguageType.ChineseTr: return "連接15+個相同顏色，形成超級炸彈！";
			case LanguageType.Japanese: return "同じ色を15+個以上とつなげるとスーパーボムができるよ！";
			case LanguageType.Spanish: return "¡Si unes 15+ del mismo color, podrás crear una bomba Súper!";
			case LanguageType.Portuguese: return "Se combinares 15+ da mesma cor, podes criar uma bomba Súper!";
			case LanguageType.Russian: return "Соединив 15+ объектов одного цвета, ты создашь бомбу «Супер»!";
			case LanguageType.Italian: return "Se ne abbini 15+ dello stesso colore, puoi creare una bomba Super!";
			case LanguageType.German: return "Wenn du 15+ der gleichen Farbe verbindest, kannst du die folgende Art Bomben herstellen: Super...";
			case LanguageType.French: return "Si vous en reliez 15+ de la même couleur, vous pouvez créer une bombe Géante!";
			case LanguageType.Indonesian: return "Jika kamu menghubungkan 15+ warna yang sama, kamu bisa membuat bom Super!";
			case LanguageType.Thai: return "หากคุณเชื่อมโยงได้ 15+ ของสีเดียวกัน คุณสามารถสร้างระเบิด ซุปเปอร์ ได้!";
			case LanguageType.Arabic: return "إذا وصلت+15 من نفس اللون، يمكنك إنشاء سوبر قنبلة!";
			case LanguageType.Vietnamese: return "Nếu kết nối được 15+ ô cùng màu, bạn có thể tạo một quả bom Siêu Khủng!";
			default: return "If you connect more than 15 of the same color, you can create a Super Magic Marble!";
			}
		}
		// The four special-piece names in one comma-separated line, in the same order as Tutorial3
		// through Tutorial6. Each language keeps that order, so a caller that splits on the
		// separator gets the tiers in sequence. Thai separates with spaces and Korean with commas
		// without spaces, so splitting rules differ per language.
		case TextCode.Tutorial7:
		{
			switch (lang){
				case LanguageType.English: return "Blue, Orange, Purple, Super";
				case LanguageType.Korean: return "파랑색,주황색,보라색,슈퍼"; 
			case LanguageType.ChineseSm: return "蓝色、橙色、紫色、超级";
			case LanguageType.ChineseTr: return "藍色、橙色、紫色、超級";
			case LanguageType.Japanese: return "青、オレンジ、紫、スーパー";
			case LanguageType.Spanish: return "Azul, Naranja, Morado, Súper";
			case LanguageType.Portuguese: return "Azul, Laranja, Roxo, Súper";
			case LanguageType.Russian: return "Синяя, Оранжевая, Фиолетовая, Супер";
			case LanguageType.Italian: return "Blu, Arancione, Viola, Super";
			case LanguageType.German: return "Blau, Orange, Lila, Super";
			case LanguageType.French: return "Bleue, Orange, Violette, Géante";
			case LanguageType.Indonesian: return "Biru, Jingga, Ungu, Super";
			case LanguageType.Thai: return "น้ำเงิน ส้ม ม่วง ซุปเปอร์";
			case LanguageType.Arabic: return "أزرق، برتقالي، أرجواني،وسوبر";
			case LanguageType.Vietnamese: return "Xanh, Cam, Tím, Siêu Khủng";
			default: return "Blue, Orange, Purple, Super";
			}
		}
		// Tutorial line about breaking chests by connecting next to them. Each language has its
		// own sentence, and default matches English.
		case TextCode.Tutorial8:
		{
			switch (lang){
			case LanguageType.English: return "Connect tiles near a chest to break it open!";
			case LanguageType.Korean: return "상자 주위를 연결해 상자를 파괴하세요."; 
			case LanguageType.ChineseSm: return "连接箱子周围以破坏箱子。";
			case LanguageType.ChineseTr: return "連接箱子周圍以破壞箱子。";
			case LanguageType.Japanese: return "箱の周りをつなげて箱を破壊しよう。";
			case LanguageType.Spanish: return "¡Conecta casillas cerca del cofre para abrirlo!";
			case LanguageType.Portuguese: return "Combina peças perto de um cofre para ele se abrir!";
			case LanguageType.Russian: return "Соедини плитки около сундука, чтобы вскрыть его!";
			case LanguageType.Italian: return "Collega le caselle accanto a un forziere per aprirlo!";
			case LanguageType.German: return "Verbinde Kacheln neben Kisten, um diese zu öffnen!";
			case LanguageType.French: return "Reliez des tuiles près d'un coffre pour l'ouvrir!";
			case LanguageType.Indonesian: return "Hubungkan kotak di dekat peti harta untuk membukanya!";
			case LanguageType.Thai: return "เชื่อมโยงแผ่นใกล้ๆ หีบสมบัติเพื่อพังให้มันเปิดออก!";
			case LanguageType.Arabic: return "وصل أجزاء قريبة من الخزانة لتحطيمها وفتحها!";
			case LanguageType.Vietnamese: return "Kết nối các ô gần chiếc rương để mở nó ra!";
			default: return "Connect tiles near a chest to break it open!";
			}
		}
		// Follow-up tutorial line about breaking chests to escape, paired with Tutorial8. The two
		// are independent codes, so each tutorial step can be worded separately.
		case TextCode.Tutorial9:
		{
			switch (lang){
				case LanguageType.English: return "Break the chests to escape!";
				case LanguageType.Korean: return "상자를 깨뜨려 탈출시켜주세요!"; 
			case LanguageType.ChineseSm: return "破坏箱子逃出升天！";
			case LanguageType.ChineseTr: return "破壞箱子逃出升天！";
			case LanguageType.Japanese: return "箱を壊して脱出させよう！";
			case LanguageType.Spanish: return "¡Rompe los cofres para escapar!";
			case LanguageType.Portuguese: return "Rebenta os cofres para escapares!";
			case LanguageType.Russian: return "Взломай сундуки, чтобы сбежать!";
			case LanguageType.Italian: return "Apri i forzieri per scappare!";
			case LanguageType.German: return "Zerstöre die Kisten, um zu entkommen!";
			case LanguageType.French: return "Ouvrez les coffres pour vous échapper!";
			case LanguageType.Indonesian: return "Hancurkan peti hartanya untuk bisa keluar!";
			case LanguageType.Thai: return "พังกล่องสมบัติเพื่อหลบหนี!";
			case LanguageType.Arabic: return "حطم الخزائن وهرب!";
			case LanguageType.Vietnamese: return "Phá vỡ những chiếc rương để trốn thoát!";
			default: return "Break the chests to escape!";
			}
		}
		// Tutorial line about clearing spider webs by connecting matching colours. All fifteen
		// languages are covered. GetText(TextCode.Tutorial10, LanguageType.Spanish) returns the
		// Spanish sentence from its case, and an unlisted language gets the English one.
		case TextCode.Tutorial10:
		{
			switch (lang){
			case LanguageType.English: return "Connect the same colors to remove the spider webs!";
			case LanguageType.Korean: return "같은색을 연결해 거미줄을 제거하세요!"; 
			case LanguageType.ChineseSm: return "连接相同颜色消除蜘蛛网！";
			case LanguageType.ChineseTr: return "連接相同顏色消除蜘蛛網！";
			case LanguageType.Japanese: return "同じ色をつなげてクモの巣を除去しよう！";
			case LanguageType.Spanish: return "¡Conecta los mismos colores para eliminar las telarañas!";
			case LanguageType.Portuguese: return "Combina cores idênticas para te livrares das teias de aranha!";
			case LanguageType.Russian: return "Соедини предметы одного цвета, чтобы убрать паутину!";
			case LanguageType.Italian: return "Abbina i colori uguali per eliminare le ragnatele!";
			case LanguageType.German: return "Verbinde gleiche Farben, um die Spinnenweben zu entfernen!";
			case LanguageType.French: return "Reliez les Spookiz de la même couleur pour éliminer les toiles d'araignée!";
			case LanguageType.Indonesian: return "Hubungkan warna yang sama untuk menghilangkan jaring laba-laba!";
			case LanguageType.Thai: return "เชื่อมโยงสีเดียวกันเพื่อกำจัดไยแมงมุม!";
			case LanguageType.Arabic: return "وصل نفس اللون لإزالة خيوط العنكبوت!";
			case LanguageType.Vietnamese: return "Kết nối các màu giống nhau để xóa mạng nhện!";
			default: return "Connect the same colors to remove the spider webs!";
			}
		}
		// Tutorial line about destroying a prison by connecting its colour. The Indonesian literal
		// leaves out the mention of the prison that the English text has; the string is returned
		// as written like every other entry.
		case TextCode.Tutorial11:
		{
			switch (lang){
			case LanguageType.English: return "Connect tiles with the same color as the prison to destroy it!";
			case LanguageType.Korean: return "감옥과 같은색을 연결해 감옥을 파괴하세요!"; 
			case LanguageType.ChineseSm: return "连接与监狱相同的颜色，破坏监狱！";
			case LanguageType.ChineseTr: return "連接與監獄相同的顏色以破壞監獄！";
			case LanguageType.Japanese: return "牢屋と同じ色をつなげて牢屋を破壊しよう！";
			case LanguageType.Spanish: return "¡Conecta las casillas del mismo color que la celda para destruirla!";
			case LanguageType.Portuguese: return "Combina peças da cor da prisão para a destruíres!";
			case LanguageType.Russian: return "Соедини плитки одного с тюрьмой цвета, чтобы уничтожить ее!";
			case LanguageType.Italian: return "Collega le caselle dello stesso colore della prigione per distruggerla!";
			case LanguageType.German: return "Verbinde Kacheln mit der gleichen Farbe wie das Gefängnis, um es zu zerstören!";
			case LanguageType.French: return "Reliez des tuiles de la même couleur que la prison pour la détruire!";
			case LanguageType.Indonesian: return "Hubungkan kotak dengan warna sama untuk menghancurkannya!";
			case LanguageType.Thai: return "เชื่อมโยงแผ่นสีเดียวกับเรือนจำเพื่อทำลายมัน!";
			case LanguageType.Arabic: return "وصل بلاط من نفس اللون من السجن لتحطيمة!";
			case LanguageType.Vietnamese: return "Kết nối các ô cùng màu như nhà tù để tiêu diệt nó!";
			default: return "Connect tiles with the same color as the prison to destroy it!";
			}
		}
		// Tutorial line about pushing a ball down. The Korean literal speaks of a flower, while
		// English and the others speak of a ball. The method does not reconcile such differences,
		// because each case returns its own fixed text.
		case TextCode.Tutorial12:
		{
			switch (lang){
				case LanguageType.English: return "Push the ball down!";
				case LanguageType.Korean: return "꽃을 밑으로 내리세요!"; 
			case LanguageType.ChineseSm: return "向下移動球！";
			case LanguageType.ChineseTr: return "向下移動球！";
			case LanguageType.Japanese: return "ボールを下に落とそう！";
			case LanguageType.Spanish: return "¡Empuja la bola hacia abajo!";
			case LanguageType.Portuguese: return "Empurra a bola até ao fundo!";
			case LanguageType.Russian: return "Столкни мяч вниз!";
			case LanguageType.Italian: return "Spingi in basso la palla!";
			case LanguageType.German: return "Drücke den Ball nach unten!";
			case LanguageType.French: return "Faites descendre la balle!";
			case LanguageType.Indonesian: return "Dorong bolanya ke bawah!";
			case LanguageType.Thai: return "ดันลูกบอลให้ตกลงไป!";
			case LanguageType.Arabic: return "ادفع الكرة لأسفل!";
			case LanguageType.Vietnamese: return "Đẩy quả bóng xuống!";
			default: return "Push the ball down!";
			}
		}
		// Tutorial line about connecting more than three to bring a counter to zero. The numbers 3
		// and 0 are part of each literal. The French and Russian entries have no space between
		// some words and the digits, which is how those strings are stored.
		case TextCode.Tutorial13:
		{
			switch (lang){
				case LanguageType.English: return "Connect more than 3 to turn the number into 0.";
				case LanguageType.Korean: return "3개이상 연결해 제시된 숫자를 0으로 만드세요."; 
			case LanguageType.ChineseSm: return "连接3个以上，将提示的数字变为0。";
			case LanguageType.ChineseTr: return "連接3個以上將提示的數字變為0。";
			case LanguageType.Japanese: return "3個以上つなげて表示された数字を0にしよう。";
			case LanguageType.Spanish: return "Conecta más de 3 para que el número llegue a 0.";
			case LanguageType.Portuguese: return "Combina mais de 3 para pores o número a 0.";
			case LanguageType.Russian: return "Соедини более 3предметов, чтобы понизить число до 0.";
			case LanguageType.Italian: return "Collegane più di 3 affinché il numero diventi 0.";
			case LanguageType.German: return "Verbinde mehr als 3, damit die Zahl 0 wird.";
			case LanguageType.French: return "Reliez plus de3 Spookiz pour que le nombre arrive à0.";
			case LanguageType.Indonesian: return "Hubungkan lebih dari 3 untuk mengubah angka menjadi 0.";
			case LanguageType.Thai: return "เชื่อมโยงมากกว่า 3 เพื่อให้ตัวเลขกลายเป็น 0";
			case LanguageType.Arabic: return "وصل أكثر من 3 ليتغير الرقم إلى 0.";
			case LanguageType.Vietnamese: return "Kết nối nhiều hơn 3 để đưa con số về 0.";
			default: return "Connect more than 3 to turn the number into 0.";
			}
		}
		// Tutorial line about a special piece lowering a counter by three. Every entry, default
		// included, ends with a space after its final punctuation. A caller that appends another
		// sentence therefore gets a separating space from this string, and a trim would remove it
		// for all languages at once.
		case TextCode.Tutorial14:
		{
			switch (lang){
			// The trailing space inside the quotes is part of the English result, so the returned
			// string is one character longer than the visible sentence.
			case LanguageType.English: return "A Magic Marble reduces the number by 3. ";
			case LanguageType.Korean: return "폭탄은 제시된 숫자를 3 감소시켜줍니다. "; 
			case LanguageType.ChineseSm: return "炸弹可以减少3提示数字。 ";
			case LanguageType.ChineseTr: return "炸彈可以減少提示數字（3）。 ";
			case LanguageType.Japanese: return "ボムは表示された数字を3減らしてくれるよ。 ";
			case LanguageType.Spanish: return "Una bomba reduce el número en 3. ";
			case LanguageType.Portuguese: return "As bombas restam 3 pontos ao número. ";
			case LanguageType.Russian: return "Бомба уменьшает число на3. ";
			case LanguageType.Italian: return "Una bomba riduce il numero di 3. ";
			case LanguageType.German: return "Eine Bombe reduziert die Zahl um 3. ";
			case LanguageType.French: return "Une bombe diminue le nombre de3. ";
			case LanguageType.Indonesian: return "Satu bom mengurangi angka sebanyak 3. ";
			case LanguageType.Thai: return "ระเบิดช่วยลดตัวเลขคราวละ 3 ";
			case LanguageType.Arabic: return "تقلل القنبلة الرقم إلى 3. ";
			case LanguageType.Vietnamese: return "Một quả bom sẽ làm giảm con số hiển thị đi 3 đơn vị. ";
			default: return "A Magic Marble reduces the number by 3. ";
			}
		}
		// Tutorial line requiring more links than the number shows. The Spanish entry uses a
		// different noun from English, but the meaning of the rule is carried by each literal
		// alone.
		case TextCode.Tutorial15:
		{
			switch (lang){
				case LanguageType.English: return "You need to connect more links than the number shows.";
				case LanguageType.Korean: return "반드시 제시된 숫자 이상의 링크로 연결해야 합니다."; 
			case LanguageType.ChineseSm: return "必须连接提示数字以上的单位。";
			case LanguageType.ChineseTr: return "必須連接所提示數字以上。";
			case LanguageType.Japanese: return "必ず表示された数字以上のリンクでつなげてね。";
			case LanguageType.Spanish: return "Tienes que conectar más Spookiz de los que indica el número.";
			case LanguageType.Portuguese: return "Tens de combinar mais peças do que as indicadas pelo número.";
			case LanguageType.Russian: return "Нужно соединить больше цепочек, чем написано.";
			case LanguageType.Italian: return "Devi fare più collegamenti rispetto al numero mostrato.";
			case LanguageType.German: return "Du musst mehr Kombinationen schaffen, als die Zahl anzeigt.";
			case LanguageType.French: return "Vous devez effectuez plus de liens que le nombre indiqué.";
			case LanguageType.Indonesian: return "Kamu harus membuat jumlah sambungan lebih banyak dari angka yang ditampilkan.";
			case LanguageType.Thai: return "คุณต้องเชื่อมโยงลิงก์มากกว่าตัวเลขที่แสดง";
			case LanguageType.Arabic: return "تحتاج إلى توصيل روابط أكثر مما يظهر العدد.";
			case LanguageType.Vietnamese: return "Bạn cần phải kết nối nhiều liên kết hơn con số hiển thị.";
			default: return "You need to connect more links than the number shows.";
			}
		}
		// Tutorial line about a capsule opening once a counter drops below three. The threshold 3
		// is written into every entry and is not shared with any value elsewhere in this method.
		case TextCode.Tutorial16:
		{
			switch (lang){
				case LanguageType.English: return "Magic Marbles reduce the number. Once you get below 3, a capsule opens.";
				case LanguageType.Korean: return "폭탄은 연결 숫자를 줄이고,3이하일때 캡슐이 열립니다."; 
			case LanguageType.ChineseSm: return "炸弹可以减少连接数，且在3以下时打开胶囊。";
			case LanguageType.ChineseTr: return "炸彈減少連接數量，在3以下時開啟膠囊。";
			case LanguageType.Japanese: return "ボムはつなげる数字を減らし、3以下の場合はカプセルが並ぶよ。";
			case LanguageType.Spanish: return "Las bombas reducen el número. Cuando baja de 3, se abre la cápsula.";
			case LanguageType.Portuguese: return "As bombas baixam o número. Ao chegares a menos de 3, abre-se uma cápsula.";
			case LanguageType.Russian: return "Бомбы уменьшают число. Когда оно опустится ниже3, капсула откроется.";
			case LanguageType.Italian: return "Le bombe riducono il numero. Quando scendi sotto a 3 si apre una capsula.";
			case LanguageType.German: return "Bomben reduzieren diese Zahl. Sobald sie unter 3 fällt, öffnet sich eine Kapsel.";
			case LanguageType.French: return "Les bombes réduisent le nombre. Une fois inférieur à3, une capsule s'ouvre.";
			case LanguageType.Indonesian: return "Bom akan mengurangi angka. Begitu kamu mendapatkan di bawah 3, sebuah kapsul akan terbuka.";
			case LanguageType.Thai: return "ระเบิดช่วยลดตัวเลข เมื่อคุณได้น้อยกว่า 3 แคปซูลจะเปิดออก";
			case LanguageType.Arabic: return "تقلل القنبلة الرقم. بمجرد أن يقل العدد عن 3 تفتح كبسولة.";
			case LanguageType.Vietnamese: return "Bom sẽ làm giảm con số hiển thị. Sau khi con số hiển thị giảm xuống dưới 3, một viên nang sẽ mở ra.";
			default: return "Magic Marbles reduce the number. Once you get below 3, a capsule opens.";
			}
		}
		// Tutorial line about popping a water drop before it turns red. All fifteen languages are
		// listed, and default repeats English.
		case TextCode.Tutorial17:
		{
			switch (lang){
			case LanguageType.English: return "Pop the water drop before it turns red.";
			case LanguageType.Korean: return "빨강색 물방울로 변하기 전에 터트려주세요."; 
			case LanguageType.ChineseSm: return "在变为红色水珠之前进行破坏。";
			case LanguageType.ChineseTr: return "在變為紅色水珠之前破壞。";
			case LanguageType.Japanese: return "赤いしずくに代わる前に壊してね。";
			case LanguageType.Spanish: return "Haz estallar la gota de agua antes de que se ponga roja.";
			case LanguageType.Portuguese: return "Rebenta a gota de água antes de ficar vermelha.";
			case LanguageType.Russian: return "Заставь каплю лопнуть прежде, чем она покраснеет.";
			case LanguageType.Italian: return "Scoppia la goccia d'acqua prima che diventi rossa.";
			case LanguageType.German: return "Zerstöre den Wassertropfen, bevor er rot wird.";
			case LanguageType.French: return "Éclatez la goutte d'eau avant qu'elle ne devienne rouge.";
			case LanguageType.Indonesian: return "Pecahkan butiran air sebelum ia berubah menjadi merah.";
			case LanguageType.Thai: return "แตะหยดน้ำให้แตกตัวก่อนกลายเป็นสีแดง";
			case LanguageType.Arabic: return "أطلق قطرة الماء قبل أن يتحول اللون إلى الأحمر.";
			case LanguageType.Vietnamese: return "Kích nổ giọt nước trước khi nó chuyển sang màu đỏ.";
			default: return "Pop the water drop before it turns red.";
			}
		}
		// Tutorial line saying a red drop creates a new one, the sequel to Tutorial17. The Thai
		// literal contains an extra combining mark after its first consonant cluster; it is
		// returned byte for byte as stored.
		case TextCode.Tutorial18:
		{
			switch (lang){
				case LanguageType.English: return "Once the water drop turns red, a new water drop is created.";
				case LanguageType.Korean: return "빨강색 물방울이 되면 새로운 물방울이 만들어집니다."; 
			case LanguageType.ChineseSm: return "变为红色水珠后将形成的新的水珠。";
			case LanguageType.ChineseTr: return "變為紅色水珠後將形成新的水珠。";
			case LanguageType.Japanese: return "赤いしずくになると、あたらしいしずくが作られるよ。";
			case LanguageType.Spanish: return "Cuando el agua se vuelve roja, se crea una nueva gota de agua.";
			case LanguageType.Portuguese: return "Quando a gota fica vermelha, cria-se outra gota de água.";
			case LanguageType.Russian: return "Когда капля станет красной, на поле появится новая.";
			case LanguageType.Italian: return "Quando la goccia d'acqua diventa rossa, se ne forma un'altra.";
			case LanguageType.German: return "Sobald der Wassertropfen rot wird, erschafft er einen neuen Wassertropfen.";
			case LanguageType.French: return "Une fois que la goutte d'eau est rouge, une nouvelle goutte se forme.";
			case LanguageType.Indonesian: return "Begitu butiran air berubah menjadi merah, butiran air yang baru akan muncul.";
			case LanguageType.Thai: return "เมื่ิอหยดน้ำกลายเป็นสีแดง หยดน้ำใหม่จะถูกสร้างขึ้น";
			case LanguageType.Arabic: return "بمجرد تحول لون قطرة الماء إلى الأحمر، تتكون قطرة ماء جديدة.";
			case LanguageType.Vietnamese: return "Khi giọt nước chuyển sang màu đỏ, một giọt nước mới sẽ được tạo ra.";
			default: return "Once the water drop turns red, a new water drop is created.";
			}
		}
		// Tutorial line about ice spreading every turn. As in Tutorial14, every entry, default
		// included, ends with a trailing space, so the returned strings can be concatenated with a
		// following sentence without adding a separator.
		case TextCode.Tutorial19:
		{
			switch (lang){
				case LanguageType.English: return "Ice spreads every turn. ";
				case LanguageType.Korean: return "얼음은 매 턴마다 주위를 얼음으로 만듭니다. "; 
			case LanguageType.ChineseSm: return "冰块将在每回合冻结周围。 ";
			case LanguageType.ChineseTr: return "冰塊會在每個回合凍結周圍。 ";
			case LanguageType.Japanese: return "アイスは毎ターンごとに周りを凍らせるよ。 ";
			case LanguageType.Spanish: return "El hielo se extiende a cada turno. ";
			case LanguageType.Portuguese: return "O gelo cresce um bocadinho em todas as jogadas. ";
			case LanguageType.Russian: return "Лед растет с каждым ходом. ";
			case LanguageType.Italian: return "Il ghiaccio si diffonde a ogni turno. ";
			case LanguageType.German: return "Eis breitet sich mit jedem Zug aus. ";
			case LanguageType.French: return "La glace se propage à chaque tour. ";
			case LanguageType.Indonesian: return "Es akan muncul setiap waktu. ";
			case LanguageType.Thai: return "น้ำแข็งแผ่ขยายในทุกๆ ตา ";
			case LanguageType.Arabic: return "ينتشر الجليد في كل لفة. ";
			case LanguageType.Vietnamese: return "Băng sẽ lan ra sau mỗi lượt. ";
			default: return "Ice spreads every turn. ";
			}
		}
		// Tutorial line about clearing ice quickly, following Tutorial19. The entries carry no
		// trailing space, unlike the line before, so joining these two codes gives one space
		// between them only from the Tutorial19 side.
		case TextCode.Tutorial20:
		{
			switch (lang){
				case LanguageType.English: return "Remove the ice as quickly as possible.";
				case LanguageType.Korean: return "빠르게 얼음을 제거해주세요."; 
			case LanguageType.ChineseSm: return "快速消除冰块。";
			case LanguageType.ChineseTr: return "快速消除冰塊。";
			case LanguageType.Japanese: return "すばやくアイスを除去してね。";
			case LanguageType.Spanish: return "Elimina el hielo lo más rápido posible.";
			case LanguageType.Portuguese: return "Elimina o gelo o mais depressa possível.";
			case LanguageType.Russian: return "Как можно скорее убери лед.";
			case LanguageType.Italian: return "Rimuovi il ghiaccio il prima possibile.";
			case LanguageType.German: return "Entferne das Eis so schnell wie möglich.";
			case LanguageType.French: return "Éliminez la glace aussi vite que possible.";
			case LanguageType.Indonesian: return "Buang esnya secepat mungkin.";
			case LanguageType.Thai: return "กำจัดน้ำแข็งให้เร็วมากที่สุดเท่าที่จะเป็นไปได้";
			case LanguageType.Arabic: return "أزل الجليد بأسرع ما يمكن.";
			case LanguageType.Vietnamese: return "Hủy bỏ băng càng nhanh càng tốt.";
			default: return "Remove the ice as quickly as possible.";
			}
		}
		// Tutorial line about a snowball turning three nearby tiles to ice. The count of three is
		// text in each literal. The French and Russian entries write it directly against the next
		// word without a space.
		case TextCode.Tutorial21:
		{
			switch (lang){
			case LanguageType.English: return "When a snowball bursts, it turns 3 tiles around it into ice.";
			case LanguageType.Korean: return "눈덩이가 터지면 주위를 3개의 얼음으로 만듭니다."; 
			case LanguageType.ChineseSm: return "雪球爆炸后将在周围形成3个冰块。";
			case LanguageType.ChineseTr: return "雪球爆炸後將凍結周圍3個單位。";
			case LanguageType.Japanese: return "雪玉が破裂すると、周りが3つのアイスになっちゃうよ。";
			case LanguageType.Spanish: return "Cuando una bola de nieve explota, convierte 3 casillas a su alrededor en hielo.";
			case LanguageType.Portuguese: return "Ao rebentarem, as bolas de neve congelam 3 peças ao seu redor.";
			case LanguageType.Russian: return "Лопнув, снежок покрывает 3ближайшие плитки льдом.";
			case LanguageType.Italian: return "Quando una palla di neve esplode, trasforma in ghiaccio 3 caselle attorno a sé.";
			case LanguageType.German: return "Wenn ein Schneeball zerplatzt, überzieht er 3 benachbarte Kacheln mit Eis.";
			case LanguageType.French: return "Lorsqu'une boule de neige éclate, 3tuiles se retrouvent sous l'emprise de la glace.";
			case LanguageType.Indonesian: return "Saat bola salju muncul, ia akan mengubah 3 kotak menjadi es.";
			case LanguageType.Thai: return "เมื่อลูกบอลหิมะแตกตัวออกจะทำให้ 3 แผ่นรอบๆ กลายเป็นน้ำแข็ง";
			case LanguageType.Arabic: return "عندما تنفجر كرة الثلج ، تتحول 3 بلاطات حولها إلى جليد.";
			case LanguageType.Vietnamese: return "Khi một quả cầu tuyết nổ sẽ biến 3 ô xung quanh thành băng.";
			default: return "When a snowball bursts, it turns 3 tiles around it into ice.";
			}
		}
		// Tutorial line about a time bomb failing the mission at zero. The zero is literal text.
		// The French entry writes "atteint0" without a space, which is how that string is stored.
		case TextCode.Tutorial22:
		{
			switch (lang){
			case LanguageType.English: return "When the time bomb hits 0, the mission has failed. Hurry!";
			case LanguageType.Korean: return "시간 폭탄이 0이되면 미션이 실패합니다. 서두르세요!"; 
			case LanguageType.ChineseSm: return "时间炸弹变为0则任务失败，赶快行动！";
			case LanguageType.ChineseTr: return "時間炸彈變為0則任務失敗，趕快行動！";
			case LanguageType.Japanese: return "タイムボムが0になると、ミッション失敗になっちゃうよ。急いで！";
			case LanguageType.Spanish: return "Cuando el temporizador llegue a 0, la misión habrá fracasado. ¡Date prisa!";
			case LanguageType.Portuguese: return "Quando a bomba-relógio chega a 0, perdes. Não percas tempo!";
			case LanguageType.Russian: return "Если таймер на бомбе дойдет до 0, задание будет провалено. Поспеши!";
			case LanguageType.Italian: return "Quando la bomba a orologeria raggiunge lo 0, la missione è fallita. Fai in fretta!";
			case LanguageType.German: return "Wenn die Zeitbombe bei 0 angekommen ist, ist die Mission fehlgeschlagen. Beeil dich!";
			case LanguageType.French: return "Lorsque le compte à rebours atteint0, la mission est un échec. Vite!";
			case LanguageType.Indonesian: return "Saat bom waktu mencapai 0, maka misi gagal. Bergegaslah!";
			case LanguageType.Thai: return "เมื่อระเบิดเวลาถึง 0 ภาจกิจจะล้มเหลว เร็วเข้า!";
			case LanguageType.Arabic: return "حينما تصل القنبلة للرقم 0، تفشل المهمة. أسرع!";
			case LanguageType.Vietnamese: return "Khi quả bom hẹn giờ quay về 0, nhiệm vụ đã thất bại. Nhanh lên nào!";
			default: return "When the time bomb hits 0, the mission has failed. Hurry!";
			}
		}
		// Tutorial line about attacking monsters by connecting next to them. The English, default
		// and most translated entries end with a trailing space, but the Korean entry does not.
		// Concatenating after this code therefore behaves differently for Korean.
		case TextCode.Tutorial23:
		{
			switch (lang){
				case LanguageType.English: return "Connect tiles near monsters to attack them. ";
				case LanguageType.Korean: return "몬스터 주위를 연결해 공격하세요."; 
			case LanguageType.ChineseSm: return "连接怪物周边进行攻击。 ";
			case LanguageType.ChineseTr: return "連接怪物周圍進行攻擊。 ";
			case LanguageType.Japanese: return "モンスターの周りをつなげて攻撃するんだ！ ";
			case LanguageType.Spanish: return "Conecta las casillas cerca de los monstruos para atacarlos. ";
			case LanguageType.Portuguese: return "Ataca os monstros combinando peças perto deles. ";
			case LanguageType.Russian: return "Соединяй плитки около чудовищ, чтобы атаковать их. ";
			case LanguageType.Italian: return "Collega le caselle vicino ai mostri per attaccarli. ";
			case LanguageType.German: return "Verbinde Kacheln neben Monstern, um sie anzugreifen. ";
			case LanguageType.French: return "Reliez des tuiles près des monstres pour les attaquer. ";
			case LanguageType.Indonesian: return "Hubungkan kotak di dekat para monster untuk menyerang mereka. ";
			case LanguageType.Thai: return "เชื่อมโยงแผ่นใกล้มอนสเตอร์เพื่อโจมตีพวกมัน ";
			case LanguageType.Arabic: return "وصل البلاط القريب من الوحوش لمهاجمتهم. ";
			case LanguageType.Vietnamese: return "Kết nối các ô gần quái vật để tấn công chúng. ";
			default: return "Connect tiles near monsters to attack them. ";
			}
		}
		// Tutorial line saying special pieces deal more damage to monsters, paired with
		// Tutorial23. Full coverage of the fifteen languages, and default equals English.
		case TextCode.Tutorial24:
		{
			switch (lang){
				case LanguageType.English: return "Attack them with a Magic Marble to deal even more damage.";
				case LanguageType.Korean: return "폭탄으로 공격하면 더 큰 데미지를 줍니다."; 
			case LanguageType.ChineseSm: return "使用炸弹攻击会造成更多伤害。";
			case LanguageType.ChineseTr: return "炸彈攻擊可以造成更多的傷害。";
			case LanguageType.Japanese: return "ボムで攻撃すると、もっと大きなダメージを与えられるよ。";
			case LanguageType.Spanish: return "Atácalos con una bomba para hacerles aún más daño.";
			case LanguageType.Portuguese: return "Utiliza bombas para ataques mais potentes.";
			case LanguageType.Russian: return "Используй бомбу, чтобы нанести еще больше урона.";
			case LanguageType.Italian: return "Attaccali con una bomba per infliggere ancora più danni.";
			case LanguageType.German: return "Greife sie mit einer Bombe an, um noch mehr Schaden zu verursachen.";
			case LanguageType.French: return "Attaquez-les avec une bombe pour infliger encore plus de dégâts.";
			case LanguageType.Indonesian: return "Serang mereka dengan bom untuk menciptakan lebih banyak kerusakan.";
			case LanguageType.Thai: return "โจมตีพวกมันด้วยระเบิดเพื่อสร้างความเสียหายให้มากขึ้น";
			case LanguageType.Arabic: return "هاجمهم بالقنبلة لتسبب مزيدًا من الدمار.";
			case LanguageType.Vietnamese: return "Tấn công chúng bằng một quả bom để gây sát thương nhiều hơn.";
			default: return "Attack them with a Magic Marble to deal even more damage.";
			}
		}
		// Tutorial line saying attacks wait until ice is gone. The English and default literals
		// use a typographic apostrophe rather than an ASCII one, so a font used for this text
		// needs that glyph.
		case TextCode.Tutorial25:
		{
			switch (lang){
				case LanguageType.English: return "You can’t attack until the ice is gone.";
				case LanguageType.Korean: return "얼음이 제거되기 전까진 공격을 할 수 없습니다."; 
			case LanguageType.ChineseSm: return "消除冰块前将无法攻击。";
			case LanguageType.ChineseTr: return "消除冰塊前無法攻擊。";
			case LanguageType.Japanese: return "アイスがなくなるまで攻撃はできないよ。";
			case LanguageType.Spanish: return "No puedes atacar hasta que hayas eliminado el hielo.";
			case LanguageType.Portuguese: return "Não podes atacar enquanto houver gelo.";
			case LanguageType.Russian: return "Ты не можешь атаковать, пока не исчезнет лед.";
			case LanguageType.Italian: return "Non puoi attaccare finché il ghiaccio non sarà sparito.";
			case LanguageType.German: return "Du kannst erst angreifen, wenn das Eis weg ist.";
			case LanguageType.French: return "Vous ne pouvez pas attaquer tant qu'il reste de la glace.";
			case LanguageType.Indonesian: return "Kamu tidak bisa menyerang sebelum esnya hilang.";
			case LanguageType.Thai: return "คุณไม่สามารถโจมตีได้จนกว่าน้ำแข็งจะหายไป";
			case LanguageType.Arabic: return "لا يمكنك الهجوم إلى بعد التخلص من الجليد.";
			case LanguageType.Vietnamese: return "Bạn không thể tấn công cho đến khi băng biến mất.";
			default: return "You can’t attack until the ice is gone.";
			}
		}
		// Tutorial line about using the pieces shown on monsters to break an ice barrier. It is
		// one of the longer entries, and all fifteen languages hold full sentences with no
		// placeholders.
		case TextCode.Tutorial26:
		{
			switch (lang){
				case LanguageType.English: return "Use the Magic Marbles shown on the monsters to remove the ice barrier!";
				case LanguageType.Korean: return "몬스터에 표시된 구슬폭탄을 이용해 얼음막을 제거하세요!"; 
			case LanguageType.ChineseSm: return "使用怪物显示的连珠炸弹消除冰罩！";
			case LanguageType.ChineseTr: return "使用怪物標識的連珠炸彈消除冰罩！";
			case LanguageType.Japanese: return "モンスターに表示されるボールボムを利用してアイスバリアを除去してね！";
			case LanguageType.Spanish: return "¡Usa las bombas de canicas de los monstruos para eliminar la barrera de hielo!";
			case LanguageType.Portuguese: return "Usa os berlindes-bomba que se veem nos monstros para destruir a barreira de gelo!";
			case LanguageType.Russian: return "Используй бомбы-шарики, как на чудовищах, чтобы сломать ледяной барьер!";
			case LanguageType.Italian: return "Usa le bombe di biglie mostrate sui mostri per rimuovere la barriera di ghiaccio!";
			case LanguageType.German: return "Nutze die Murmelbomben, die an den Monstern angezeigt werden, um die Eisbarriere zu entfernen!";
			case LanguageType.French: return "Utilisez les perles-bombes affichées sur les monstres pour briser la barrière de glace!";
			case LanguageType.Indonesian: return "Gunakan bom bola yang muncul di atas monster untuk menghancurkan es!";
			case LanguageType.Thai: return "ใช้ระเบิดลูกแก้วที่แสดงอยู่กับมอนสเตอร์เพื่อกำจัดกำแพงน้ำแข็ง!";
			case LanguageType.Arabic: return "استخدم القنابل الرخامية الظاهرة على الوحوش لإزالة حاجز الجليد!";
			case LanguageType.Vietnamese: return "Ném các quả bom bằng đá cẩm thạch trên các quái vật để loại bỏ rào chắn băng!";
			default: return "Use the Magic Marbles shown on the monsters to remove the ice barrier!";
			}
		}
		// Tutorial line about opening a lock to free a character. A blank line sits between the
		// Korean and ChineseSm cases; it is whitespace only and does not affect the switch. The
		// Korean literal names a different character from English, and the method returns it
		// unchanged.
		case TextCode.Tutorial27:
		{
			switch (lang){
			case LanguageType.English: return "Open the lock to rescue the teacher!";
			case LanguageType.Korean: return "자물쇠를 열어 벌을 구출 해 주세요!";

			case LanguageType.ChineseSm: return "开锁救出老师！";
			case LanguageType.ChineseTr: return "開鎖救出老師！";
			case LanguageType.Japanese: return "ロックを解除して先生を助けてあげて！";
			case LanguageType.Spanish: return "¡Abre el candado para rescatar al profesor!";
			case LanguageType.Portuguese: return "Abre o cadeado para libertares o professor!";
			case LanguageType.Russian: return "Открой замок, чтобы спасти учителя!";
			case LanguageType.Italian: return "Apri il lucchetto per salvare l'insegnante!";
			case LanguageType.German: return "Öffne das Schloss, um den Lehrer zu retten!";
			case LanguageType.French: return "Ouvrez la serrure pour sauver le professeur!";
			case LanguageType.Indonesian: return "Buka kunci untuk menyelamatkan sang guru!";
			case LanguageType.Thai: return "ปลดล็อคเพื่อช่วยเหลือคุณครู!";
			case LanguageType.Arabic: return "افتح القفل لإنقاذ المعلم!";
			case LanguageType.Vietnamese: return "Mở khóa để giải cứu giáo viên!";
			default: return "Open the lock to rescue the teacher!";
			}
		}
		// Tutorial line requiring more connections than shown to open a lock. It pairs with
		// Tutorial27, and the two codes are looked up independently.
		case TextCode.Tutorial28:
		{
			switch (lang){
				case LanguageType.English: return "Make sure to connect more than the shown number to open the lock!";
				case LanguageType.Korean: return "반드시 제시된 숫자 이상으로 연결해 자물쇠를 여세요!"; 
			case LanguageType.ChineseSm: return "必须连接提示数字以上进行开锁！";
			case LanguageType.ChineseTr: return "必須連接所提示數字以上并開鎖！";
			case LanguageType.Japanese: return "表示された数字以上の数をつなげてロックを解除するんだ！";
			case LanguageType.Spanish: return "¡Asegúrate de conectar más del número indicado para abrir el candado!";
			case LanguageType.Portuguese: return "Assegura-te de combinar um número superior ao indicado para abrires o cadeado!";
			case LanguageType.Russian: return "Чтобы открыть замок, соедини больше предметов, чем написано!";
			case LanguageType.Italian: return "Assicurati di fare più collegamenti rispetto al numero mostrato per aprire il lucchetto!";
			case LanguageType.German: return "Verbinde mehr als die angezeigte Zahl, um das Schloss zu öffnen!";
			case LanguageType.French: return "Assurez-vous de relier plus de tuiles qu'indiqué pour ouvrir la serrure!";
			case LanguageType.Indonesian: return "Pastikan untuk menghubungkan lebih banyak dari jumlah yang ditampilkan untuk membuka kuncinya!";
			case LanguageType.Thai: return "โปรดมั่นใจว่าได้เชื่อมโยงมากกว่าตัวเลขที่แสดงเพื่อปลดล็อค!";
			case LanguageType.Arabic: return "تحقق من توصيل أكثر من العدد المحدد لفتح القفل!";
			case LanguageType.Vietnamese: return "Đảm bảo kết nối nhiều hơn con số hiển thị để mở được khóa!";
			default: return "Make sure to connect more than the shown number to open the lock!";
			}
		}
		// Tutorial line saying several tiles can be connected at once and that special pieces
		// help. The Indonesian literal is stored with a shortened verb, and like every entry it is
		// returned exactly as written.
		case TextCode.Tutorial29:
		{
			switch (lang){
				case LanguageType.English: return "You can connect several tiles at once and Magic Marbles can be a great help.";
				case LanguageType.Korean: return "여러 개를 동시에 연결할 수 있고,폭탄은 큰 도움을 줍니다."; 
			case LanguageType.ChineseSm: return "可以同时连接多个，炸弹会有很大的帮助。";
			case LanguageType.ChineseTr: return "可以同時連接多個，炸彈會很有用。";
			case LanguageType.Japanese: return "何個も同時につなげることができて、ボムはとっても役に立つんだ。";
			case LanguageType.Spanish: return "Puedes conectar más Spookiz a la vez y las bombas pueden ser de gran ayuda.";
			case LanguageType.Portuguese: return "Podes combinar várias peças ao mesmo tempo e as bombas podem ser de grande ajuda.";
			case LanguageType.Russian: return "Ты можешь соединить несколько плиток за раз. И не забывай про бомбы!";
			case LanguageType.Italian: return "Puoi collegare più caselle alla volta e le bombe possono tornarti utili.";
			case LanguageType.German: return "Du kannst gleichzeitig mehrere Kacheln verbinden. Bomben sind dabei hilfreich.";
			case LanguageType.French: return "Vous pouvez relier plusieurs tuiles à la fois et les bombes peuvent être d'une grande utilité.";
			case LanguageType.Indonesian: return "Kamu bis menghubungkan beberapa kotak sekaligus dan bom bisa menjadi penolong yang berguna.";
			case LanguageType.Thai: return "คุณสามารถเชื่อมโยงมากกว่าหลายๆ แผ่นในคราวเดียวและระเบิดเป็นตัวช่วยอย่างยอดเยี่ยม";
			case LanguageType.Arabic: return "يمكنك توصيل بلاطات متعددة على الفور وستساعدك القنبلة للغاية.";
			case LanguageType.Vietnamese: return "Bạn có thể kết nối nhiều ô cùng lúc và các quả bom có thể là một trợ giúp tuyệt vời.";
			default: return "You can connect several tiles at once and Magic Marbles can be a great help.";
			}
		}
		// Tutorial line about combos from quick repeated connections of at least three. The number
		// three is text in each entry. French and Russian again place it against the following
		// word without a space.
		case TextCode.Tutorial30:
		{
			switch (lang){
				case LanguageType.English: return "Connect at least 3 quickly after another to get a combo.";
				case LanguageType.Korean: return "3개 이상을 빠르게 연결해 콤보를 획득하세요."; 
			case LanguageType.ChineseSm: return "快速连接3个以上达成连击。";
			case LanguageType.ChineseTr: return "快速連接3個以上完成連擊。";
			case LanguageType.Japanese: return "3個以上をすばやくつなげてコンボを獲得しよう。";
			case LanguageType.Spanish: return "Conecta grupos de 3 rápidamente uno detrás de otro para conseguir un combo.";
			case LanguageType.Portuguese: return "Combina pelo menos 3 peças, umas logo a seguir às outras, para conseguires um combo.";
			case LanguageType.Russian: return "Быстро соедини не менее 3предметов несколько раз подряд, чтобы провести комбо.";
			case LanguageType.Italian: return "Collega velocemente almeno 3 caselle una dopo l'altra per ottenere una combo.";
			case LanguageType.German: return "Verbinde schnell 3 nacheinander, um eine Kombo zu schaffen.";
			case LanguageType.French: return "Reliez au moins3 Spookiz plusieurs fois de suite pour obtenir un combo.";
			case LanguageType.Indonesian: return "Hubungkan setidaknya 3 kotak secara cepat untuk mendapat combo.";
			case LanguageType.Thai: return "เชื่อมโยงอย่างน้อย 3 ติดต่อกันอย่างรวดเร็วเพื่อสร้างคอมโบ";
			case LanguageType.Arabic: return "وصل 3 على الأقل بسرعة واحد تلو الآخر للحصول على مجموعة.";
			case LanguageType.Vietnamese: return "Nhanh chóng kết nối ít nhất 3 sau kết nối khác để có một combo.";
			default: return "Connect at least 3 quickly after another to get a combo.";
			}
		}
		// Tutorial line saying that exploding a special piece gives a larger combo. All fifteen
		// languages have their own case, and default matches English.
		case TextCode.Tutorial31:
		{
			switch (lang){
			case LanguageType.English: return "If you bust a Magic Marble, you can get an even bigger combo.";
			case LanguageType.Korean: return "폭탄구슬을 터트리면 더욱 큰 콤보를 획득합니다."; 
			case LanguageType.ChineseSm: return "炸弹连珠可以达成更大的连击。";
			case LanguageType.ChineseTr: return "破壞炸彈連珠可以完成更大的連擊。";
			case LanguageType.Japanese: return "ボムを爆発させると、もっと大きなコンボを獲得できるよ。";
			case LanguageType.Spanish: return "Si explotas una bomba de canicas, puedes conseguir un combo aún mejor.";
			case LanguageType.Portuguese: return "Se fizeres explodir um berlinde-bomba, o combo será ainda maior.";
			case LanguageType.Russian: return "Если взорвешь бомбу-шарик, комбо получится еще больше.";
			case LanguageType.Italian: return "Se distruggi una bomba di biglie, puoi ottenere una combo ancora più grande.";
			case LanguageType.German: return "Wenn du eine Murmelbombe einsetzt, schaffst du eine noch größere Kombo.";
			case LanguageType.French: return "Si vous faites exploser une perle-bombe, vous obtenez un combo encore plus important.";
			case LanguageType.Indonesian: return "Jika kamu meledakkan bom bola, kamu bisa mendapat combo yang jauh lebih besar.";
			case LanguageType.Thai: return "หากคุณใช้ระเบิดลูกแก้ว คุณอาจได้รับระเบิดลูกใหญ่ยิ่งกว่า";
			case LanguageType.Arabic: return "إذا قمت بتخريب رخام قنبلة ، يمكنك الحصول على مجموعة أكبر.";
			case LanguageType.Vietnamese: return "Nếu bạn kích nổ một quả bom cẩm thạch, bạn có thể có được một combo lớn hơn nữa.";
			default: return "If you bust a Magic Marble, you can get an even bigger combo.";
			}
		}
		// One-word acknowledgement label for the tutorial. English and several other entries start
		// with a lowercase letter, while others are capitalised. The Arabic entry alone has no
		// exclamation mark. These are stored forms, and the method applies no casing or
		// punctuation of its own.
		case TextCode.Tutorial32:
		{
			switch (lang){
				case LanguageType.English: return "understand!";
				case LanguageType.Korean: return "이해했습니다!"; 
			case LanguageType.ChineseSm: return "理解!";
			case LanguageType.ChineseTr: return "理解!";
			case LanguageType.Japanese: return "了解!";
			case LanguageType.Spanish: return "entender!";
			case LanguageType.Portuguese: return "Compreendo!";
			case LanguageType.Russian: return "Понимаю!";
			case LanguageType.Italian: return "capire!";
			case LanguageType.German: return "verstehen!";
			case LanguageType.French: return "comprendre!";
			case LanguageType.Indonesian: return "memahami!";
			case LanguageType.Thai: return "เข้าใจ!";
			case LanguageType.Arabic: return "تفهم";
			case LanguageType.Vietnamese: return "hiểu không!";
			default: return "understand!";
			}
		}
		// Short tutorial reminder to connect more than the shown number, a compact form of
		// Tutorial15 and Tutorial28. It is kept as a separate code so its wording can change
		// without affecting those longer lines.
		case TextCode.Tutorial33:
		{
			switch (lang){
				case LanguageType.English: return "Connect more than the shown number!";
				case LanguageType.Korean: return "제시하는 숫자 이상을 연결하세요!"; 
			case LanguageType.ChineseSm: return "连接提示数字以上！";
			case LanguageType.ChineseTr: return "連接提示數量以上的單位！";
			case LanguageType.Japanese: return "表示される数字以上の数だけつなげてね！";
			case LanguageType.Spanish: return "¡Conecta más del número indicado!";
			case LanguageType.Portuguese: return "Combina uma quantidade superior à indicada!";
			case LanguageType.Russian: return "Соедини больше, чем написано!";
			case LanguageType.Italian: return "Collegane di più del numero mostrato!";
			case LanguageType.German: return "Verbinde mehr als die angezeigte Zahl!";
			case LanguageType.French: return "Reliez plus de Spookiz qu'indiqué!";
			case LanguageType.Indonesian: return "Hubungkan lebih banyak dari jumlah yang ditampilkan!";
			case LanguageType.Thai: return "เชื่อมโยงให้มากกว่าตัวเลขที่แสดง!";
			case LanguageType.Arabic: return "توصيل أكثر من العدد المحدد!";
			case LanguageType.Vietnamese: return "Kết nối nhiều hơn con số hiển thị!";
			default: return "Connect more than the shown number!";
			}
		}
		// Tutorial line about matching three or more of one colour. English names fruits, while
		// default and many translations name a different kind of piece. A language without its own
		// case gets the default noun instead of the English wording.
		case TextCode.Tutorial34:
		{
			switch (lang){
			case LanguageType.English: return "Try to match 3 or more Fruits of the same color.";
			case LanguageType.Korean: return "같은색의 과일을 3개이상 연결하세요."; 
			case LanguageType.ChineseSm: return "连接三个相同颜色的妖怪。";
			case LanguageType.ChineseTr: return "連接三個相同顏色的妖怪。";
			case LanguageType.Japanese: return "同じ色のスプーキッズを3個以上つなげよう。";
			case LanguageType.Spanish: return "Intenta unir tres o más Spookiz del mismo color.";
			case LanguageType.Portuguese: return "Tente conectar 3 ou mais Spookiz da mesma cor.";
			case LanguageType.Russian: return "Попробуй соединить 3или более Spookiz одинакового цвета.";
			case LanguageType.Italian: return "Cerca di abbinare 3 o più Spookiz dello stesso colore.";
			case LanguageType.German: return "Versuche, mindestens 3 Spookiz derselben Farbe zu kombinieren.";
			case LanguageType.French: return "Essayez de relier 3 Spookiz (ou plus) de la même couleur.";
			case LanguageType.Indonesian: return "Coba pasangkan 3 atau lebih Spookiz yang berwarna sama.";
			case LanguageType.Thai: return "ลองจับคู่ Spookiz ที่มีสีเดียวกันอย่างน้อย 3 ตัว";
			case LanguageType.Arabic: return "جرب 3 مباريات أو أكثر مع Spookiz بنفس اللون.";
			case LanguageType.Vietnamese: return "Cố gắng ghép 3 hoặc nhiều hơn Spookiz cùng màu.";
			default: return "Try to match 3 or more Spookiz of the same color.";
			}
		}
		// First tutorial title, a welcome sentence that names the game. The Korean literal names
		// the game differently from the English one. Each entry stands on its own, so the title
		// shown depends only on which case lang selects.
		case TextCode.TutorialTitle1:
		{
			switch (lang){
			case LanguageType.English: return "Welcome to the creepy but cute Spookiz Link 2000.";
			case LanguageType.Korean: return "후르츠 링크 퀘스트에 오신걸 환영합니다."; 
			case LanguageType.ChineseSm: return "欢迎来到可爱又惊悚的“妖怪消消乐2000”。";
			case LanguageType.ChineseTr: return "歡迎來到可愛驚悚的“妖怪消消樂2000”。";
			case LanguageType.Japanese: return "ちょっぴり怖いけどキュートな「スプーキッズリンク2000」にようこそ。";
			case LanguageType.Spanish: return "Bienvenido al escalofriantemente adorable Spookiz Link 2000.";
			case LanguageType.Portuguese: return "Bem-vindo ao arrepiante mas giríssimo Spookiz Link 2000!";
			case LanguageType.Russian: return "Добро пожаловать в страшно милую игру Spookiz Link 2000!";
			case LanguageType.Italian: return "Benvenuti nel raccapricciante quanto dolcissimo Spookiz Link 2000.";
			case LanguageType.German: return "Willkommen zum gruseligen, aber süßen „Spookiz Link 2000“.";
			case LanguageType.French: return "Bienvenue sur «SpookizLink2000»: le jeu aussi adorable qu'effrayant.";
			case LanguageType.Indonesian: return "Selamat datang di Spookiz Link 2000 yang seram tapi lucu.";
			case LanguageType.Thai: return "ยินดีต้อนรับเข้าสู่ความสยองแฝงความน่ารัก Spookiz Link 2000";
			case LanguageType.Arabic: return "نرحب بك في اللعبة التي تجمع بين البراعة والروعة Spookiz Link 2000";
			case LanguageType.Vietnamese: return "Chào mừng đến với trò chơi Spookiz Link 2000 đáng sợ nhưng đáng yêu.";
			default: return "Welcome to the creepy but cute Spookiz Link 2000.";
			}
		}
		// Second tutorial title. English and default differ: English names the game one way and
		// default another. A language without its own case gets the default sentence rather than
		// the English one. Korean also matches the English naming, while most other entries follow
		// the default.
		case TextCode.TutorialTitle2:
		{
			switch (lang){
				case LanguageType.English: return "Match to clear missions in Fruits Link Quest";
				case LanguageType.Korean: return "후르크 링크 퀘스트는 같은 과일을 연결해 제시하는 미션을 클리어하는 게임입니다.!"; 
			case LanguageType.ChineseSm: return "妖怪消消乐2000为连接妖怪完成任务的游戏！";
			case LanguageType.ChineseTr: return "妖怪消消樂2000是連接妖怪，完成提示任務的益智遊戲！";
			case LanguageType.Japanese: return "スプーキッズリンク2000は、同じスプーキッズをつなげて消していくミッションをクリアするゲームだよ！";
			case LanguageType.Spanish: return "¡Conecta Spookiz para completar las misiones de Spookiz Link 2000!";
			case LanguageType.Portuguese: return "Combina personagens para completar missões em Spookiz Link 2000!";
			case LanguageType.Russian: return "Соединяй предметы, чтобы пройти задания вSpookiz Link 2000!";
			case LanguageType.Italian: return "Abbina per superare le missioni in Spookiz Link 2000!";
			case LanguageType.German: return "Kombiniere, um Missionen in „Spookiz Link 2000“ abzuschließen!";
			case LanguageType.French: return "Faites des combinaisons pour réussir des missions dans Spookiz Link2000!";
			case LanguageType.Indonesian: return "Cocokkan untuk menyelesaikan misi di Spookiz Link 2000!";
			case LanguageType.Thai: return "จับคู่เพื่อบรรลุภารกิจใน Spookiz Link 2000!";
			case LanguageType.Arabic: return "إلعب لانهاء المهمات في Spookiz Link 2000!";
			case LanguageType.Vietnamese: return "Kết nối để hoàn thành các nhiệm vụ trong Spookiz Link 2000!";
			default: return "Match to clear missions in Spookiz Link 2000!";
			}
		}
		// Third tutorial title. As in TutorialTitle2, the English literal and the default literal
		// name the game differently, so the outcome for an unlisted language is the default
		// sentence, not the English case.
		case TextCode.TutorialTitle3:
		{
			switch (lang){
			case LanguageType.English: return "Fruits Link Quest brings you the joy of matching links and creating Magic Marbles!";
			case LanguageType.Korean: return "링크를 연결하는 재미, 마법 구슬을 모으는 재미가 가득한 후르츠 링크 퀘스트를 즐겨보세요!"; 
			case LanguageType.ChineseSm: return "连接消除，制造炸弹，享受妖怪消消乐2000的乐趣吧！";
			case LanguageType.ChineseTr: return "連接妖怪的樂趣，製造炸彈的體驗，樂趣無窮的妖怪學園！";
			case LanguageType.Japanese: return "リンクをつなげる面白さ、ボムを作る面白さがいっぱいのスプーキッズリンク2000を楽しんでね！";
			case LanguageType.Spanish: return "¡Con Spookiz Link 2000 podrás divertirte conectando Spookiz y crear bombas!";
			case LanguageType.Portuguese: return "Spookiz Link 2000 oferece-te o prazer de combinar personagens para criar bombas!";
			case LanguageType.Russian: return "Веселись в Spookiz Link 2000, соединяя цепочки и создавая бомбы!";
			case LanguageType.Italian: return "Spookiz Link 2000 ti offre la gioia di creare collegamenti e bombe!";
			case LanguageType.German: return "„Spookiz Link 2000“ bietet Spaß durch das Kombinieren von Elementen und Erschaffen von Bomben!";
			case LanguageType.French: return "Éclatez-vous avec SpookizLink2000 en créant des combinaisons et des bombes!";
			case LanguageType.Indonesian: return "Spookiz Link 2000 menjadikan pencocokan gambar dan membuat bom jadi menyenangkan!";
			case LanguageType.Thai: return "Spookiz Link 2000 มอบความสนุก ของการจับคู่ลิงก์และสร้างระเบิด!";
			case LanguageType.Arabic: return "لا تفوت مرح مباريات الربط وعمل القنابل مع Spookiz Link 2000!";
			case LanguageType.Vietnamese: return "Spookiz Link 2000 giúp bạn giải trí bằng cách kết nối các liên kết và tạo các trái bom!";
			default: return "Spookiz Link 2000 brings you the joy of matching links and creating Magic Marbles!";
			}
		}
		// Fourth tutorial title, describing paired missions and 60-second timed missions. The 60
		// is part of each literal, just as in TimeMode, so the two codes must be edited together
		// to keep the time limit consistent.
		case TextCode.TutorialTitle4:
		{
			switch (lang){
			case LanguageType.English: return "You can work on two different missions at the same time, or enjoy timed missions, where you have to complete your goal in 60 seconds!";
			case LanguageType.Korean: return "두가지 이상의 미션을 수행하는 멀티미션, 60초 동안 미션을 완수 해야 하는 타임미션도 있어요!"; 
			case LanguageType.ChineseSm: return "两个以上的多重任务，还有限时60秒的时间任务！";
			case LanguageType.ChineseTr: return "執行兩個以上任務的多重任務，限時60秒的時間任務！";
			case LanguageType.Japanese: return "2つ以上のミッションを遂行するマルチミッション、60秒以内にミッションをクリアしなければならないタイムミッションもあるよ！";
			case LanguageType.Spanish: return "¡Puedes intentar cumplir dos misiones diferentes al mismo tiempo, o disfrutar de las misiones a contrarreloj en las que tendrás que conseguir tu objetivo en 60 segundos!";
			case LanguageType.Portuguese: return "Podes levar a cabo duas missões ao mesmo tempo ou optar por missões com tempo limite, em cujo caso dispões de 60 segundos para atingir o teu objetivo!";
			case LanguageType.Russian: return "Можешь выполнять два разных задания одновременно либо наслаждаться заданиями на время, где нужно достичь цели за 60секунд!";
			case LanguageType.Italian: return "Puoi affrontare due missioni diverse contemporaneamente oppure metterti alla prova nelle missioni a tempo, dove hai 60 secondi per completare il tuo obiettivo!";
			case LanguageType.German: return "Du kannst in zwei verschiedenen Missionen spielen oder dich zeitlich begrenzten Missionen stellen, in denen du dein Ziel innerhalb von 60 Sekunden erreichen musst!";
			case LanguageType.French: return "Vous pouvez effectuer deux missions en même temps, ou vous amuser à faire des missions chronométrées où vous avez 60secondes pour réussir!";
			case LanguageType.Indonesian: return "Kamu bisa mengerjakan dua misi berbeda sekaligus, atau menikmati misi berbatas waktu, di mana kamu harus menyelesaikan misi dalam 60 detik!";
			case LanguageType.Thai: return "คุณสามารถทำภารกิจที่แตกต่างกันสองอย่างได้ในเวลาเดียวกัน หรือสนุกไปกับภารกิจจับเวลา ให้คุณได้บรรลุเป้าหมายใน 60 วินาที!";
			case LanguageType.Arabic: return "يمكنك لعب مهمتين مختلفتين في نفس الوقت، أو الاستمتاع بمهمات مُحددة بوقت، حيث سيكون عليك أن تنهي مُهمتك في غضون 60 ثانية!";
			case LanguageType.Vietnamese: return "Bạn có thể chơi đồng thời hai nhiệm vụ khác nhau, hoặc chơi các nhiệm vụ có hẹn giờ, trong đó bạn phải hoàn thành mục tiêu trong 60 giây!";
			default: return "You can work on two different missions at the same time, or enjoy timed missions, where you have to complete your goal in 60 seconds!";
			}
		}
		// Fifth tutorial title, inviting the player into the adventures. The number 2000 appears
		// in each entry as text, and German writes it with a thousands separator, so the figure is
		// formatted per literal rather than by any code.
		case TextCode.TutorialTitle5:
		{
			switch (lang){
			case LanguageType.English: return "Are you ready to join the Spookiz for 2000 wild and mysterious adventures?";
			case LanguageType.Korean: return "자, 그럼 2000개의 특별하고 신기한 모험을 떠나볼까요?"; 
			case LanguageType.ChineseSm: return "现在就开始2000个特殊神奇的妖怪冒险吧！";
			case LanguageType.ChineseTr: return "現在就和妖怪們一起出發，去體驗2000個特殊奇幻的冒險吧！";
			case LanguageType.Japanese: return "さあ、スプーキッズといっしょに2000もの不思議な冒険に旅立とう！";
			case LanguageType.Spanish: return "Únete a los Spookiz y vive 2000 aventuras descabelladas y misteriosas";
			case LanguageType.Portuguese: return "Estás preparado para embarcar nas 2000 excitantes e misteriosas aventuras que esperam por ti em Spookiz?";
			case LanguageType.Russian: return "Решишься ли ты присоединиться к Spookiz в 2000диких и мистических приключений?";
			case LanguageType.Italian: return "Sei pronto per raggiungere gli Spookiz e lanciarti in 2000 avventure selvagge e misteriose?";
			case LanguageType.German: return "Bist du bereit für die 2.000 wilden und geheimnisvollen Abenteuer in Spookiz?";
			case LanguageType.French: return "Alors, ça vous dit de rejoindre les Spookiz au fil de 2000 aventures mystérieuses et incroyables?";
			case LanguageType.Indonesian: return "Apa kamu siap bergabung dengan Spookiz dalam 2000 petualangan liar dan misterius?";
			case LanguageType.Thai: return "คุณพร้อมเข้าร่วมสปูกีส์ สำหรับการผจญภัยเร้นลับและท้าทายกว่า 2000 รูปแบบหรือยัง?";
			case LanguageType.Arabic: return "هل أنت مستعد لخوض مغامرات Spookiz for 2000 الشرسة والمثيرة؟";
			case LanguageType.Vietnamese: return "Bạn đã sẵn sàng tham gia 2000 cuộc phiêu lưu hoang dã và bí ẩn trong Spookiz chưa?";
			default: return "Are you ready to join the Spookiz for 2000 wild and mysterious adventures?";
			}
		}
		// Name of the cross-shaped bomb item. Every listed language names a bomb, but default
		// returns "Cross Magic Marble", so a language with no case here gets a different name from
		// English. The Indonesian entry returns the English words unchanged.
		case TextCode.ItemBombM:
		{
			switch (lang){
				case LanguageType.English: return "Cross Bomb";
				case LanguageType.Korean: return "십자폭탄"; 
			case LanguageType.ChineseSm: return "十字炸弹";
			case LanguageType.ChineseTr: return "十字炸彈";
			case LanguageType.Japanese: return "クロスボム";
			case LanguageType.Spanish: return "Bomba en cruz";
			case LanguageType.Portuguese: return "Bomba cruzada";
			case LanguageType.Russian: return "Крестовая бомба";
			case LanguageType.Italian: return "Bomba incrociata";
			case LanguageType.German: return "Kreuzbombe";
			case LanguageType.French: return "Bombe Plus";
			case LanguageType.Indonesian: return "Cross Bomb";
			case LanguageType.Thai: return "ระเบิดกางเขน";
			case LanguageType.Arabic: return "قنبلة عبور";
			case LanguageType.Vietnamese: return "Bom Chữ Thập";
			default: return "Cross Magic Marble";
			}
		}
		// Description of the cross-shaped bomb, paired with ItemBombM. All fifteen languages have
		// a case, and default equals English. The Vietnamese literal describes a horizontal line
		// and one below rather than a vertical one, and it is returned as stored.
		case TextCode.ItemBombMText:
		{
			switch (lang){
				case LanguageType.English: return "Removes one line across and one down.";
				case LanguageType.Korean: return "가로세로 한줄을 없애줍니다."; 
			case LanguageType.ChineseSm: return "消除横竖一排";
			case LanguageType.ChineseTr: return "消除一列一行。";
			case LanguageType.Japanese: return "たてよこ一列を消してくれるよ。";
			case LanguageType.Spanish: return "Elimina una línea en horizontal y otra en vertical.";
			case LanguageType.Portuguese: return "Elimina uma fila na horizontal e outra na vertical.";
			case LanguageType.Russian: return "Удаляет один ряд по вертикали и один по горизонтали.";
			case LanguageType.Italian: return "Elimina una fila in orizzontale e una in verticale.";
			case LanguageType.German: return "Entfernt eine Reihe vertikal und horizontal.";
			case LanguageType.French: return "Élimine une ligne horizontale et une verticale.";
			case LanguageType.Indonesian: return "Menghancurkan satu baris ke samping dan ke bawah.";
			case LanguageType.Thai: return "กำจัดหนึ่งแถวแนวนอนและหนึ่งแนวตั้ง";
			case LanguageType.Arabic: return "حذف سطر طولي وآخر أسفل.";
			case LanguageType.Vietnamese: return "Loại bỏ một hàng ngang và một hàng bên dưới.";
			default: return "Removes one line across and one down.";
			}
		}
	// Question offering a reward in exchange for watching a video advertisement. Each entry ends
	// with a question mark, and the Spanish literal has no opening inverted question mark. The
	// reward itself is not named, so the caller must show it alongside.
	case TextCode.RewardStep:
		{
			switch (lang){
				case LanguageType.English: return "Get reward after watching video Ad?";
				case LanguageType.Korean: return "광고를 시청하고 보상을 받으세요!"; 
			case LanguageType.ChineseSm: return "在观看视频广告后获得以下奖励？";
			case LanguageType.ChineseTr: return "在觀看視頻廣告後獲得以下獎勵？";
			case LanguageType.Japanese: return "動画の広告を視聴した後、補償を受けますか?";
			case LanguageType.Spanish: return "Obtener recompensa después de ver un anuncio de video?";
			case LanguageType.Portuguese: return "Obter recompensa depois de assistir a anúncios de vídeo?";
			case LanguageType.Russian: return "Получите награду после просмотра видео рекламы?";
			case LanguageType.Italian: return "Ricevi un premio dopo aver visto l'annuncio video?";
			case LanguageType.German: return "Belohnung nach dem Ansehen einer Video-Anzeige?";
			case LanguageType.French: return "Obtenir une récompense après avoir visionné une annonce vidéo?";
			case LanguageType.Indonesian: return "Dapatkan hadiah setelah menonton iklan video?";
			case LanguageType.Thai: return "รับรางวัลหลังจากดูวิดีโอโฆษณาหรือไม่";
			case LanguageType.Arabic: return "الحصول على مكافأة بعد مشاهدة إعلان الفيديو؟";
			case LanguageType.Vietnamese: return "Nhận phần thưởng sau khi xem quảng cáo video?";
			default: return "Get reward after watching video Ad?";
			}
		}
		// Name of the shuffle item. Only the Korean and Japanese cases return translated text.
		// Every other listed language, and default, return the same lowercase English word.
		// Replacing it for another language means changing that language's case only.
		case TextCode.ItemShuffle:
		{
			switch (lang){
				case LanguageType.English: return "shuffler";
				case LanguageType.Korean: return "섞기"; 
			case LanguageType.ChineseSm: return "shuffler";
			case LanguageType.ChineseTr: return "shuffler";
			case LanguageType.Japanese: return "シャッフル";
			case LanguageType.Spanish: return "shuffler";
			case LanguageType.Portuguese: return "shuffler";
			case LanguageType.Russian: return "shuffler";
			case LanguageType.Italian: return "shuffler";
			case LanguageType.German: return "shuffler";
			case LanguageType.French: return "shuffler";
			case LanguageType.Indonesian: return "shuffler";
			case LanguageType.Thai: return "shuffler";
			case LanguageType.Arabic: return "shuffler";
			case LanguageType.Vietnamese: return "shuffler";
			default: return "shuffler";
			}
		}
		// Description of the shuffle item. The English literal starts with a lowercase letter, as
		// do many translations, while Korean and the Chinese entries are written as sentences. The
		// Japanese and Vietnamese entries name the pieces differently from the rest, which is how
		// they are stored.
		case TextCode.ItemShuffleText:
		{
			switch (lang){
				case LanguageType.English: return "shuffling all fruits on the screen!";
				case LanguageType.Korean: return "화면의 모든 과일을 섞어줍니다!"; 
			case LanguageType.ChineseSm: return "混合所有的水果。";
			case LanguageType.ChineseTr: return "混合所有的水果。";
			case LanguageType.Japanese: return "画面内のすべてのスプ・キッズを混ぜてくれます。";
			case LanguageType.Spanish: return "arrastrando todos los frutas en la pantalla!";
			case LanguageType.Portuguese: return "embaralhando todos os frutas na tela!";
			case LanguageType.Russian: return "перетасовывать все фрукты на экране!";
			case LanguageType.Italian: return "mischiare tutto frutta sullo schermo!";
			case LanguageType.German: return "mischt alle Früchte auf dem Bildschirm!";
			case LanguageType.French: return "mélanger tous les fruits sur l'écran!";
			case LanguageType.Indonesian: return "mengocok semua buah-buahan di layar!";
			case LanguageType.Thai: return "การสับ ผลไม้ ทั้งหมดบนหน้าจอ!";
			case LanguageType.Arabic: return "خلط جميع ثمار على الشاشة!";
			case LanguageType.Vietnamese: return "xáo trộn tất cả ma quái trên màn hình!";
			default: return "shuffling all fruits on the screen!";
			}
		}
		// First ranked-mode description, about the highest score. RankModeDesc1 and RankModeDesc3
		// hold identical literals for every language and for default. They are separate codes, so
		// editing one leaves the other as it was.
		case TextCode.RankModeDesc1:
		{
			switch (lang){
				case LanguageType.English: return "Challenge the higest score!";
				case LanguageType.Korean: return "최고 점수를 달성해 보세요!"; 
			case LanguageType.ChineseSm: return "挑战最高分！";
			case LanguageType.ChineseTr: return "挑戰最高分！";
			case LanguageType.Japanese: return "最高スコアを目指してください！";
			case LanguageType.Spanish: return "Desafía la puntuación más alta!";
			case LanguageType.Portuguese: return "Desafie a maior pontuação!";
			case LanguageType.Russian: return "Бросьте вызов высшему баллу!";
			case LanguageType.Italian: return "Sfida il punteggio più alto!";
			case LanguageType.German: return "Fordern Sie die höchste Punktzahl heraus!";
			case LanguageType.French: return "Défiez le meilleur score!";
			case LanguageType.Indonesian: return "Tantang skor tertinggi!";
			case LanguageType.Thai: return "ท้าทายคะแนนสูงสุด!";
			case LanguageType.Arabic: return "تحدي أعلى الدرجات!";
			case LanguageType.Vietnamese: return "Thử thách số điểm cao nhất!";
			default: return "Challenge the higest score!";
			}
		}
		// Second ranked-mode description, about the longest link. It is identical line for line to
		// RankModeDesc4, with the same independence between the two copies as RankModeDesc1 and
		// RankModeDesc3.
		case TextCode.RankModeDesc2:
		{
			switch (lang){
				case LanguageType.English: return "Challenge the higest link!";
				case LanguageType.Korean: return "최고 링크를 달성해 보세요!"; 
			case LanguageType.ChineseSm: return "挑战最高的链接！";
			case LanguageType.ChineseTr: return "挑戰最高的鏈接！";
			case LanguageType.Japanese: return "最高リンクを目指してください！";
			case LanguageType.Spanish: return "Desafía el enlace más alto!";
			case LanguageType.Portuguese: return "Desafie o elo mais alto!";
			case LanguageType.Russian: return "Бросьте вызов самой высокой ссылке!";
			case LanguageType.Italian: return "Sfida il link più alto!";
			case LanguageType.German: return "Fordere die höchste Verbindung heraus!";
			case LanguageType.French: return "Défiez le plus haut lien!";
			case LanguageType.Indonesian: return "Tantang tautan tertinggi!";
			case LanguageType.Thai: return "ท้าทายลิงค์สูงสุด!";
			case LanguageType.Arabic: return "تحدي أعلى رابط!";
			case LanguageType.Vietnamese: return "Thách thức các liên kết cao nhất!";
			default: return "Challenge the higest link!";
			}
		}
		// Third ranked-mode description, a copy of RankModeDesc1. A caller asking for either code
		// gets the same string today, for example "Défiez le meilleur score!" for French.
		case TextCode.RankModeDesc3:
		{
			switch (lang){
				case LanguageType.English: return "Challenge the higest score!";
				case LanguageType.Korean: return "최고 점수를 달성해 보세요!"; 
			case LanguageType.ChineseSm: return "挑战最高分！";
			case LanguageType.ChineseTr: return "挑戰最高分！";
			case LanguageType.Japanese: return "最高スコアを目指してください！";
			case LanguageType.Spanish: return "Desafía la puntuación más alta!";
			case LanguageType.Portuguese: return "Desafie a maior pontuação!";
			case LanguageType.Russian: return "Бросьте вызов высшему баллу!";
			case LanguageType.Italian: return "Sfida il punteggio più alto!";
			case LanguageType.German: return "Fordern Sie die höchste Punktzahl heraus!";
			case LanguageType.French: return "Défiez le meilleur score!";
			case LanguageType.Indonesian: return "Tantang skor tertinggi!";
			case LanguageType.Thai: return "ท้าทายคะแนนสูงสุด!";
			case LanguageType.Arabic: return "تحدي أعلى الدرجات!";
			case LanguageType.Vietnamese: return "Thử thách số điểm cao nhất!";
			default: return "Challenge the higest score!";
			}
		}
		// Fourth ranked-mode description, a copy of RankModeDesc2, with the same text in every
		// language and in default.
		case TextCode.RankModeDesc4:
		{
			switch (lang){
				case LanguageType.English: return "Challenge the higest link!";
				case LanguageType.Korean: return "최고 링크를 달성해 보세요!"; 
			case LanguageType.ChineseSm: return "挑战最高的链接！";
			case LanguageType.ChineseTr: return "挑戰最高的鏈接！";
			case LanguageType.Japanese: return "最高リンクを目指してください！";
			case LanguageType.Spanish: return "Desafía el enlace más alto!";
			case LanguageType.Portuguese: return "Desafie o elo mais alto!";
			case LanguageType.Russian: return "Бросьте вызов самой высокой ссылке!";
			case LanguageType.Italian: return "Sfida il link più alto!";
			case LanguageType.German: return "Fordere die höchste Verbindung heraus!";
			case LanguageType.French: return "Défiez le plus haut lien!";
			case LanguageType.Indonesian: return "Tantang tautan tertinggi!";
			case LanguageType.Thai: return "ท้าทายลิงค์สูงสุด!";
			case LanguageType.Arabic: return "تحدي أعلى رابط!";
			case LanguageType.Vietnamese: return "Thách thức các liên kết cao nhất!";
			default: return "Challenge the higest link!";
			}
		}
		// Fifth ranked-mode description, about the highest combo, and the only one of the five
		// with its own wording. The English and default literals share the same spelling of
		// "higest" used in the other four codes, so a text search for that word finds all five.
		case TextCode.RankModeDesc5:
		{
			switch (lang){
				case LanguageType.English: return "Challenge the higest combo!";
				case LanguageType.Korean: return "최고 콤보를 달성해 보세요!"; 
			case LanguageType.ChineseSm: return "挑战最高级的组合！";
			case LanguageType.ChineseTr: return "挑戰最高級的組合！";
			case LanguageType.Japanese: return "最高コンボを目指してください！";
			case LanguageType.Spanish: return "Desafía el combo más alto!";
			case LanguageType.Portuguese: return "Desafie a combinação mais alta!";
			case LanguageType.Russian: return "Брось вызов самой высокой комбо!";
			case LanguageType.Italian: return "Sfida la combo più alta!";
			case LanguageType.German: return "Fordern Sie die höchste Kombination heraus!";
			case LanguageType.French: return "Défiez le meilleur combo!";
			case LanguageType.Indonesian: return "Tantang kombo tertinggi!";
			case LanguageType.Thai: return "ท้าทายคอมโบสูงสุด!";
			case LanguageType.Arabic: return "تحدي أعلى التحرير والسرد!";
			case LanguageType.Vietnamese: return "Thử thách combo cao nhất!";
			default: return "Challenge the higest combo!";
			}
		}
		// Tutorial line about matching four or more of one colour, the four-piece counterpart of
		// Tutorial34. English names fruits while default names a different kind of piece, so an
		// unlisted language gets the default noun. The Thai literal contains a word in Arabic
		// script within the Thai sentence and is returned unchanged.
		case TextCode.Tutorial35:
		{
			switch (lang){
			case LanguageType.English: return "Try to match 4 or more fruits of the same color.";
			case LanguageType.Korean: return "같은색의 과일을 4개이상 연결하세요."; 
			case LanguageType.ChineseSm: return "连接四个相同颜色的水果。";
			case LanguageType.ChineseTr: return "連接四個相同顏色的水果。";
			case LanguageType.Japanese: return "同じ色の果実を4個以上つなげよう。";
			case LanguageType.Spanish: return "Intenta unir cuatro o más frutas del mismo color.";
			case LanguageType.Portuguese: return "Tente conectar 4 ou mais frutas da mesma cor.";
			case LanguageType.Russian: return "Попробуй соединить 4или более фрукты одинакового цвета.";
			case LanguageType.Italian: return "Cerca di abbinare 4 o più frutta dello stesso colore.";
			case LanguageType.German: return "Versuche, mindestens 4 Früchte derselben Farbe zu kombinieren.";
			case LanguageType.French: return "Essayez de relier 4 fruits (ou plus) de la même couleur.";
			case LanguageType.Indonesian: return "Coba pasangkan 4 atau lebih buah-buahan yang berwarna sama.";
			case LanguageType.Thai: return "ลองจับคู่ ثمارผลไม้ ที่มีสีเดียวกันอย่างน้อย 4 ตัว";
			case LanguageType.Arabic: return "جرب4 مباريات أو أكثر مع ثمار بنفس اللون.";
			case LanguageType.Vietnamese: return "Cố gắng ghép 4 hoặc nhiều hơn trái cây cùng màu.";
			default: return "Try to match 4 or more Spookiz of the same color.";
			}
		}
		// Only English, Korean and Japanese have their own entries. ChineseSm, ChineseTr, Spanish,
		// Portuguese, Russian, Italian, German, French, Indonesian, Thai, Arabic and Vietnamese
		// all reach default and read "Level". Adding a case is the only way to localise it for
		// those languages.
		case TextCode.Level:
		{
			switch (lang){
			case LanguageType.English: return "Level";
			case LanguageType.Korean: return "레벨"; 
			case LanguageType.Japanese: return "レベル";
			default: return "Level";
			}
		}
		// Name of the first package offer. ChineseSm, ChineseTr, Japanese and Russian keep the
		// English adjective inside their literals. All fifteen languages have a case, and default
		// equals English.
		case TextCode.Package1:
		{
			switch (lang){
			case LanguageType.English: return "Best Package";
			case LanguageType.Korean: return "베스트 패키지"; 
			case LanguageType.ChineseSm: return "Best 包";
			case LanguageType.ChineseTr: return "Best 包";
			case LanguageType.Japanese: return "Bestパッケージ";
			case LanguageType.Spanish: return "Mejor paquete";
			case LanguageType.Portuguese: return "Melhor pacote";
			case LanguageType.Russian: return "Best пакет";
			case LanguageType.Italian: return "Miglior pacchetto";
			case LanguageType.German: return "Bestes Paket";
			case LanguageType.French: return "Meilleur forfait";
			case LanguageType.Indonesian: return "Paket terbaik";
			case LanguageType.Thai: return "สุดยอดแพ็คเกจ";
			case LanguageType.Arabic: return "أفضل حزمة";
			case LanguageType.Vietnamese: return "Gói tốt nhất";
			default: return "Best Package";
			}
		}
		// Name of the second package offer. It follows the same mix as Package1, with an English
		// adjective embedded in the Chinese, Japanese and Russian literals. English uses a
		// lowercase second word, unlike Package1 and Package3.
		case TextCode.Package2:
		{
			switch (lang){
			case LanguageType.English: return "Cool package";
			case LanguageType.Korean: return "쿨 패키지"; 
			case LanguageType.ChineseSm: return "Cool 包";
			case LanguageType.ChineseTr: return "Cool 包";
			case LanguageType.Japanese: return "Coolパッケージ";
			case LanguageType.Spanish: return "Paquete fresco";
			case LanguageType.Portuguese: return "Pacote legal";
			case LanguageType.Russian: return "Cool пакет";
			case LanguageType.Italian: return "Pacchetto fresco";
			case LanguageType.German: return "Cooles Paket";
			case LanguageType.French: return "Paquet cool";
			case LanguageType.Indonesian: return "Paket keren";
			case LanguageType.Thai: return "แพ็คเกจสุดเจ๋ง";
			case LanguageType.Arabic: return "حزمة بارد";
			case LanguageType.Vietnamese: return "Gói mát";
			default: return "Cool package";
			}
		}
		// Name of the third package offer. It has the same structure as the other two packages,
		// and default repeats the English literal for any unlisted language.
		case TextCode.Package3:
		{
			switch (lang){
			case LanguageType.English: return "Hot Package";
			case LanguageType.Korean: return "핫 패키지"; 
			case LanguageType.ChineseSm: return "Hot 包";
			case LanguageType.ChineseTr: return "Hot 包";
			case LanguageType.Japanese: return "Hotパッケージ";
			case LanguageType.Spanish: return "Paquete caliente";
			case LanguageType.Portuguese: return "Pacote quente";
			case LanguageType.Russian: return "Hot пакет";
			case LanguageType.Italian: return "Pacchetto caldo";
			case LanguageType.German: return "Heißes Paket";
			case LanguageType.French: return "Forfait chaud";
			case LanguageType.Indonesian: return "Paket Panas";
			case LanguageType.Thai: return "แพ็คเกจสุดฮอต";
			case LanguageType.Arabic: return "حزمة الساخنة";
			case LanguageType.Vietnamese: return "Gói nóng";
			default: return "Hot Package";
			}
		}
		// Message that the player lacks enough stars. The Japanese literal uses a star symbol
		// instead of a word. The text holds no count, so the number still needed has to be shown
		// separately.
		case TextCode.MoreStar:
		{
			switch (lang){
			case LanguageType.English: return "Not enough Stars.";
			case LanguageType.Korean: return "획득한 별이 부족합니다."; 
			case LanguageType.ChineseSm: return "持有的星不足";
			case LanguageType.ChineseTr: return "持有的星不足";
			case LanguageType.Japanese: return "獲得した☆が不足しています。";
			case LanguageType.Spanish: return "No hay suficientes estrellas.";
			case LanguageType.Portuguese: return "Estrelas insuficientes.";
			case LanguageType.Russian: return "Недостаточно звезд.";
			case LanguageType.Italian: return "Non abbastanza stelle.";
			case LanguageType.German: return "Nicht genug Sterne.";
			case LanguageType.French: return "Pas assez d'étoiles.";
			case LanguageType.Indonesian: return "Bintang tidak cukup.";
			case LanguageType.Thai: return "ดาวไม่เพียงพอ";
			case LanguageType.Arabic: return "لا يكفي نجوم.";
			case LanguageType.Vietnamese: return "Không đủ sao.";
			default: return "Not enough Stars.";
			}
		}
		// One-word reward heading. All fifteen languages are covered. It is distinct from
		// CouponReward and RewardList, which return longer texts under their own codes.
		case TextCode.Reward:
		{
			switch (lang){
				case LanguageType.English: return "Reward";
				case LanguageType.Korean: return "보상"; 
			case LanguageType.ChineseSm: return "奖励";
			case LanguageType.ChineseTr: return "獎勵";
			case LanguageType.Japanese: return "報酬";
			case LanguageType.Spanish: return "Premio";
			case LanguageType.Portuguese: return "Recompensa";
			case LanguageType.Russian: return "Награда";
			case LanguageType.Italian: return "Ricompensa";
			case LanguageType.German: return "Belohnung";
			case LanguageType.French: return "Récompense";
			case LanguageType.Indonesian: return "Hadiah";
			case LanguageType.Thai: return "รางวัล";
			case LanguageType.Arabic: return "مكافأة";
			case LanguageType.Vietnamese: return "Phần thưởng";
			default: return "Reward";
			}
		}
		// Label for notification settings. The Indonesian case returns the English words
		// unchanged. Korean and Japanese express consent or push notifications, which is simply
		// what those literals say.
		case TextCode.AlarmSetting:
		{
			switch (lang){
				case LanguageType.English: return "Alarm Setting";
				case LanguageType.Korean: return "알림동의"; 
			case LanguageType.ChineseSm: return "设定通知";
			case LanguageType.ChineseTr: return "設定通知";
			case LanguageType.Japanese: return "プッシュ通知";
			case LanguageType.Spanish: return "Advertencia";
			case LanguageType.Portuguese: return "Alarme";
			case LanguageType.Russian: return "Уведомление";
			case LanguageType.Italian: return "Allarme";
			case LanguageType.German: return "Alarm";
			case LanguageType.French: return "Alarme";
			case LanguageType.Indonesian: return "Alarm Setting";
			case LanguageType.Thai: return "สัญญาณเตือนภัย";
			case LanguageType.Arabic: return "إنذار";
			case LanguageType.Vietnamese: return "báo thức";
			default: return "Alarm Setting";
			}
		}
		// Label to start a game, longer than the Play label earlier. Every listed language has a
		// case, and an unlisted one gets "Start Game".
		case TextCode.StartGame:
		{
			switch (lang){
				case LanguageType.English: return "Start Game";
				case LanguageType.Korean: return "게임시작"; 
			case LanguageType.ChineseSm: return "游戏开始";
			case LanguageType.ChineseTr: return "遊戲開始";
			case LanguageType.Japanese: return "ゲームスタート";
			case LanguageType.Spanish: return "Empezar partida";
			case LanguageType.Portuguese: return "Iniciar jogo";
			case LanguageType.Russian: return "Начать игру";
			case LanguageType.Italian: return "Inizia il gioco";
			case LanguageType.German: return "Spiel beginnen";
			case LanguageType.French: return "Démarrer jeu";
			case LanguageType.Indonesian: return "Mulai Permainan";
			case LanguageType.Thai: return "เริ่มเกมส์";
			case LanguageType.Arabic: return "بدء اللعبة";
			case LanguageType.Vietnamese: return "Bắt đầu trò chơi";
			default: return "Start Game";
			}
		}
		// Name of a special package, stored under the SpecialItem code. As with the other
		// packages, the Chinese, Japanese and Russian literals embed an English word. Default
		// matches English.
		case TextCode.SpecialItem:
		{
			switch (lang){
				case LanguageType.English: return "Special Package";
				case LanguageType.Korean: return "스페셜 패키지"; 
			case LanguageType.ChineseSm: return "Special 包";
			case LanguageType.ChineseTr: return "Special 包";
			case LanguageType.Japanese: return "Specialパッケージ";
			case LanguageType.Spanish: return "Paquete especial";
			case LanguageType.Portuguese: return "Pacote Especial";
			case LanguageType.Russian: return "Special пакет";
			case LanguageType.Italian: return "Pacchetto speciale";
			case LanguageType.German: return "Spezielles Paket";
			case LanguageType.French: return "Forfait spécial";
			case LanguageType.Indonesian: return "Paket Spesial";
			case LanguageType.Thai: return "แพ็คเกจพิเศษ";
			case LanguageType.Arabic: return "مجموعة خاصة";
			case LanguageType.Vietnamese: return "Hành lý đặc biệt";
			default: return "Special Package";
			}
		}
		// Note that an offer can be bought once. The Korean literal also mentions purchase, while
		// English states only the single use. Each language's text is returned exactly as stored.
		case TextCode.OneTimeOnly:
		{
			switch (lang){
				case LanguageType.English: return "One time only";
				case LanguageType.Korean: return "1회만 구매가능"; 
			case LanguageType.ChineseSm: return "只有一次";
			case LanguageType.ChineseTr: return "只有一次";
			case LanguageType.Japanese: return "1回限り";
			case LanguageType.Spanish: return "Solo una vez";
			case LanguageType.Portuguese: return "Apenas uma vez";
			case LanguageType.Russian: return "Только один раз";
			case LanguageType.Italian: return "Una sola volta";
			case LanguageType.German: return "Nur einmal";
			case LanguageType.French: return "Une fois seulement";
			case LanguageType.Indonesian: return "Satu kali saja";
			case LanguageType.Thai: return "ครั้งเดียวเท่านั้น";
			case LanguageType.Arabic: return "مرة واحدة فقط";
			case LanguageType.Vietnamese: return "Chỉ một lần duy nhất";
			default: return "One time only";
			}
		}
		// Caption for the list of rewards earned by watching advertisements. It pairs with
		// RewardStep, which asks the question, while this code labels the list. All fifteen
		// languages are present.
		case TextCode.RewardList:
		{
			switch (lang){
				case LanguageType.English: return "A list of rewards when watching an ad.";
				case LanguageType.Korean: return "광고시청시 리워드 리스트 입니다."; 
			case LanguageType.ChineseSm: return "广告观看补偿清单";
			case LanguageType.ChineseTr: return "廣告觀看補償清單";
			case LanguageType.Japanese: return "CM広告の報酬リストです。";
			case LanguageType.Spanish: return "Una lista de recompensas al ver un anuncio.";
			case LanguageType.Portuguese: return "Uma lista de recompensas ao assistir um anúncio.";
			case LanguageType.Russian: return "Список наград при просмотре рекламы.";
			case LanguageType.Italian: return "Un elenco di premi quando si guarda un annuncio.";
			case LanguageType.German: return "Eine Liste der Belohnungen beim Anzeigen einer Anzeige.";
			case LanguageType.French: return "Une liste de récompenses lorsque vous regardez une annonce.";
			case LanguageType.Indonesian: return "Daftar hadiah saat menonton iklan.";
			case LanguageType.Thai: return "รายการรางวัลเมื่อดูโฆษณา";
			case LanguageType.Arabic: return "قائمة المكافآت عند مشاهدة الإعلان.";
			case LanguageType.Vietnamese: return "Một danh sách các phần thưởng khi xem một quảng cáo.";
			default: return "A list of rewards when watching an ad.";
			}
		}
		// Share request tied to the code named for that social network. English and default ask
		// for a share to help developers, while many translations speak of sharing to a social
		// service for a benefit. Each case returns its own literal, so the message varies in
		// content as well as language.
		case TextCode.FacebookShare:
		{
			switch (lang){
				case LanguageType.English: return "If you share our post,it will be a big help for developers.";
				case LanguageType.Korean: return "이 동영상을 공유해주시면 좋은일이 생길거에요!!"; 
			case LanguageType.ChineseSm: return "共享到朋友圈 ，支持下开发公司，非常感谢！";
			case LanguageType.ChineseTr: return "共享到朋友圈 ，支持下開發公司，非常感謝！";
			case LanguageType.Japanese: return "シェアすると開発チームに大いに助けになります。";
			case LanguageType.Spanish: return "Si compartes con SNS, tendrás algo bueno.";
			case LanguageType.Portuguese: return "Se você compartilhar com o SNS, você terá uma coisa boa.";
			case LanguageType.Russian: return "Если вы поделитесь с SNS, у вас будет хорошая вещь.";
			case LanguageType.Italian: return "Se condividi con SNS, avrai una buona cosa.";
			case LanguageType.German: return "Wenn Sie mit SNS teilen, werden Sie eine gute Sache haben.";
			case LanguageType.French: return "Si vous partagez avec SNS, vous aurez une bonne chose.";
			case LanguageType.Indonesian: return "Jika Anda berbagi dengan SNS, Anda akan memiliki hal yang baik.";
			case LanguageType.Thai: return "หากคุณแบ่งปันกับ SNS คุณจะมีสิ่งที่ดี";
			case LanguageType.Arabic: return "إذا كنت تشارك مع SNS ، سيكون لديك شيء جيد.";
			case LanguageType.Vietnamese: return "Nếu bạn chia sẻ với SNS, bạn sẽ có một điều tốt.";
			default: return "If you share our post,it will be a big help for developers.";
			}
		}
		// One-word notice heading. The Russian case returns the English word unchanged. Default
		// equals English, so both Russian and any unlisted language read "Notice".
		case TextCode.Notice:
		{
			switch (lang){
			case LanguageType.English: return "Notice";
			case LanguageType.Korean: return "알림"; 
			case LanguageType.ChineseSm: return "通知";
			case LanguageType.ChineseTr: return "通知";
			case LanguageType.Japanese: return "通知";
			case LanguageType.Spanish: return "Notar";
			case LanguageType.Portuguese: return "Aviso";
			case LanguageType.Russian: return "Notice";
			case LanguageType.Italian: return "Avviso";
			case LanguageType.German: return "Beachten";
			case LanguageType.French: return "Remarquer";
			case LanguageType.Indonesian: return "Melihat";
			case LanguageType.Thai: return "แจ้งให้ทราบ";
			case LanguageType.Arabic: return "تنويه";
			case LanguageType.Vietnamese: return "Để ý";
			default: return "Notice";
			}
		}
		// Label for banner advertising. All fifteen languages are present, and default equals
		// English.
		case TextCode.BannerAd:
		{
			switch (lang){
			case LanguageType.English: return "Ad Banner";
			case LanguageType.Korean: return "배너광고"; 
			case LanguageType.ChineseSm: return "广告横幅";
			case LanguageType.ChineseTr: return "廣告橫幅";
			case LanguageType.Japanese: return "広告バナー";
			case LanguageType.Spanish: return "Banner publicitario";
			case LanguageType.Portuguese: return "Banner de anúncio";
			case LanguageType.Russian: return "Рекламный баннер";
			case LanguageType.Italian: return "Banner pubblicitario";
			case LanguageType.German: return "Werbebanner";
			case LanguageType.French: return "Bannière publicitaire";
			case LanguageType.Indonesian: return "Spanduk Iklan";
			case LanguageType.Thai: return "แบนเนอร์โฆษณา";
			case LanguageType.Arabic: return "لافتة إعلانية";
			case LanguageType.Vietnamese: return "Biểu ngữ quảng cáo";
			default: return "Ad Banner";
			}
		}
		// Ten languages have entries; Spanish, Portuguese, Italian, German and Arabic reach
		// default. Default returns "Tip" while the English case returns "Tips", so those five
		// languages see the singular form and English sees the plural. The Japanese case is listed
		// before the Chinese ones, and that order has no effect.
		case TextCode.Tip:
		{
			switch (lang){
				case LanguageType.English: return "Tips";
				case LanguageType.Korean: return "팁"; 
			case LanguageType.Japanese: return "コツ";
			case LanguageType.ChineseSm: return "小贴士";
			case LanguageType.ChineseTr: return "小貼士";
			case LanguageType.Russian: return "Советы";
			case LanguageType.Indonesian: return "Kiat";
			case LanguageType.Thai: return "เคล็ดลับ";
			case LanguageType.Vietnamese: return "Lời khuyên";
			case LanguageType.French: return "Astuces";
			default: return "Tip";
			}
		}
		// Confirmation label under the code OK. It returns the same literals, language by
		// language, as the Confirm code further down. Spanish, Portuguese, Italian, German and
		// Arabic have no case and get "Confirm" from default.
		case TextCode.OK:
		{
			switch (lang){
				case LanguageType.English: return "Confirm";
				case LanguageType.Korean: return "확인"; 
			case LanguageType.Japanese: return "確認";
			case LanguageType.ChineseSm: return "确认";
			case LanguageType.ChineseTr: return "确认";
			case LanguageType.Russian: return "Подтвердить";
			case LanguageType.Indonesian: return "Konfirmasi";
			case LanguageType.Thai: return "ยืนยัน";
			case LanguageType.Vietnamese: return "Xác nhận";
			case LanguageType.French: return "Confirmer";
			default: return "Confirm";
			}
		}
		// Daily login reward label. It covers the same ten languages as Tip, with Spanish,
		// Portuguese, Italian, German and Arabic falling to default. The Russian literal ends with
		// a trailing space that the other entries lack.
		case TextCode.DailyBonus:
		{
			switch (lang){
				case LanguageType.English: return "Daily Bonus";
				case LanguageType.Korean: return "일일보상"; 
			case LanguageType.Japanese: return "ログイン報酬";
			case LanguageType.ChineseSm: return "签到奖励";
			case LanguageType.ChineseTr: return "签到奖励";
			case LanguageType.Russian: return "Ежедневная награда ";
			case LanguageType.Indonesian: return "Hadiah harian";
			case LanguageType.Thai: return "รางวัลเข้าเล่นเกม";
			case LanguageType.Vietnamese: return "Phần thưởng hàng ngày";
			case LanguageType.French: return "Récompense quotidienne";
			default: return "Daily Bonus";
			}
		}
		// Login label with entries only for English, Korean and Japanese. Every other language,
		// including the Chinese ones, reads "Login" through default.
		case TextCode.Login:
		{
			switch (lang){
				case LanguageType.English: return "Login";
				case LanguageType.Korean: return "로그인"; 
			case LanguageType.Japanese: return "ログイン";
			default: return "Login";
			}
		}
		// Logout label with the same three-language coverage as Login. Each other language
		// receives "Logout" from default.
		case TextCode.Logout:
		{
			switch (lang){
				case LanguageType.English: return "Logout";
				case LanguageType.Korean: return "로그아웃"; 
			case LanguageType.Japanese: return "ログアウト";
			default: return "Logout";
			}
		}
		// Save label. It covers ten languages, and Spanish, Portuguese, Italian, German and Arabic
		// get "Save". The Indonesian literal begins with a lowercase letter. This code is distinct
		// from SaveData, which returns a full question.
		case TextCode.Save:
		{
			switch (lang){
			case LanguageType.English: return "Save";
			case LanguageType.Korean: return "세이브"; 
			case LanguageType.Japanese: return "セーブ";
			case LanguageType.ChineseSm: return "保存";
			case LanguageType.ChineseTr: return "保存";
			case LanguageType.Russian: return "Сохранить";
			case LanguageType.Indonesian: return "simpan";
			case LanguageType.Thai: return "บันทึก";
			case LanguageType.Vietnamese: return "Lưu";
			case LanguageType.French: return "Sauvegarder";
			default: return "Save";
			}
		}
		// Load label, with the same ten-language coverage as Save and the same five languages
		// reaching default. The ChineseSm and ChineseTr cases return identical characters.
		case TextCode.Load:
		{
			switch (lang){
			case LanguageType.English: return "Load";
			case LanguageType.Korean: return "로드"; 
			case LanguageType.Japanese: return "ロード";
			case LanguageType.ChineseSm: return "读取";
			case LanguageType.ChineseTr: return "读取";
			case LanguageType.Russian: return "Загрузить";
			case LanguageType.Indonesian: return "Muat";
			case LanguageType.Thai: return "โหลด";
			case LanguageType.Vietnamese: return "Tải";
			case LanguageType.French: return "Charger";
			default: return "Load";
			}
		}
		// Mission label. It is separate from MissionFailed and ChainMission, which return
		// sentences. Coverage matches Save and Load, with the five missing languages getting
		// "Mission".
		case TextCode.Mission:
		{
			switch (lang){
			case LanguageType.English: return "Mission";
			case LanguageType.Korean: return "미션"; 
			case LanguageType.Japanese: return "ミッション";
			case LanguageType.ChineseSm: return "目标";
			case LanguageType.ChineseTr: return "目标";
			case LanguageType.Russian: return "Задача";
			case LanguageType.Indonesian: return "Objektif";
			case LanguageType.Thai: return "เป้าหมาย";
			case LanguageType.Vietnamese: return "Mục tiêu";
			case LanguageType.French: return "Mission";
			default: return "Mission";
			}
		}
		// Clear label with only English, Korean and Japanese entries. Every other language reads
		// "Clear" from default.
		case TextCode.Clear:
		{
			switch (lang){
				case LanguageType.English: return "Clear";
				case LanguageType.Korean: return "클리어"; 
			case LanguageType.Japanese: return "クリア";
			default: return "Clear";
			}
		}
		// Score label covering ten languages. French returns "Score" exactly as English does.
		// Spanish, Portuguese, Italian, German and Arabic also read "Score", but from default.
		case TextCode.Score:
		{
			switch (lang){
			case LanguageType.English: return "Score";
			case LanguageType.Korean: return "스코어"; 
			case LanguageType.Japanese: return "スコア";
			case LanguageType.ChineseSm: return "分数";
			case LanguageType.ChineseTr: return "分数";
			case LanguageType.Russian: return "Счет";
			case LanguageType.Indonesian: return "Skor";
			case LanguageType.Thai: return "คะแนน";
			case LanguageType.Vietnamese: return "Điểm số";
			case LanguageType.French: return "Score";
			default: return "Score";
			}
		}
		// Coupon label covering ten languages. The Russian and Indonesian literals start with
		// lowercase letters. The Thai literal is a longer phrase than the rest.
		case TextCode.Coupon:
		{
			switch (lang){
			case LanguageType.English: return "Coupon";
			case LanguageType.Korean: return "쿠폰"; 
			case LanguageType.Japanese: return "クーポン";
			case LanguageType.ChineseSm: return "优惠券";
			case LanguageType.ChineseTr: return "优惠券";
			case LanguageType.Russian: return "купон";
			case LanguageType.Indonesian: return "kupon";
			case LanguageType.Thai: return "รางวัลคูปอง";
			case LanguageType.Vietnamese: return "Mã giảm giá";
			case LanguageType.French: return "Coupon";
			default: return "Coupon";
			}
		}
		// Prompt to type a coupon code. The Thai literal holds only the word for coupon, without
		// the instruction that the other entries carry. Spanish, Portuguese, Italian, German and
		// Arabic have no case and read the English prompt.
		case TextCode.CouponDesc:
		{
			switch (lang){
			case LanguageType.English: return "Enter Coupon Number.";
			case LanguageType.Korean: return "쿠폰을 입력하세요"; 
			case LanguageType.Japanese: return "クーポンの番号を入力してください。";
			case LanguageType.ChineseSm: return "请输入优惠券码";
			case LanguageType.ChineseTr: return "请输入优惠券码";
			case LanguageType.Russian: return "Введите номер купона.";
			case LanguageType.Indonesian: return "Masukkan Nomor Kupon";
			case LanguageType.Thai: return "คูปอง";
			case LanguageType.Vietnamese: return "Nhập mã giảm giá.";
			case LanguageType.French: return "Entrez le Numéro du Coupon.";
			default: return "Enter Coupon Number.";
			}
		}
		// Confirmation label whose literals match the OK code entry for entry. Both codes exist
		// separately, so a caller may use either and get the same text until one is edited.
		case TextCode.Confirm:
		{
			switch (lang){
				case LanguageType.English: return "Confirm";
				case LanguageType.Korean: return "확인"; 
			case LanguageType.Japanese: return "確認";
			case LanguageType.ChineseSm: return "确认";
			case LanguageType.ChineseTr: return "确认";
			case LanguageType.Russian: return "Подтвердить";
			case LanguageType.Indonesian: return "Konfirmasi";
			case LanguageType.Thai: return "ยืนยัน";
			case LanguageType.Vietnamese: return "Xác nhận";
			case LanguageType.French: return "Confirmer";
			default: return "Confirm";
			}
		}
		// Cancel label covering ten languages. The Indonesian literal is a verb form beginning
		// with a capital letter. Spanish, Portuguese, Italian, German and Arabic get "Cancel" from
		// default.
		case TextCode.Cancel:
		{
			switch (lang){
				case LanguageType.English: return "Cancel";
				case LanguageType.Korean: return "취소"; 
			case LanguageType.Japanese: return "取消";
			case LanguageType.ChineseSm: return "取消";
			case LanguageType.ChineseTr: return "取消";
			case LanguageType.Russian: return "Отмена";
			case LanguageType.Indonesian: return "Membatalkan";
			case LanguageType.Thai: return "ยกเลิก";
			case LanguageType.Vietnamese: return "Hủy";
			case LanguageType.French: return "Annuler";
			default: return "Cancel";
			}
		}
		// Short failure label. It is distinct from MissionFailed, PurchaseFailed and CouponFail,
		// each of which has its own block. Coverage is the same ten languages, and default returns
		// "Failed".
		case TextCode.Fail:
		{
			switch (lang){
				case LanguageType.English: return "Failed";
				case LanguageType.Korean: return "실패"; 
			case LanguageType.Japanese: return "失敗";
			case LanguageType.ChineseSm: return "失败";
			case LanguageType.ChineseTr: return "失败";
			case LanguageType.Russian: return "Провал";
			case LanguageType.Indonesian: return "Gagal";
			case LanguageType.Thai: return "ล้มเหลว";
			case LanguageType.Vietnamese: return "Thất bại";
			case LanguageType.French: return "Échec";
			default: return "Failed";
			}
		}
		// Label for a coupon reward. The French case line is indented more than its neighbours,
		// which is whitespace only. The Vietnamese literal repeats the text of the Coupon code's
		// Vietnamese entry. The five languages without cases get "Coupon reward".
		case TextCode.CouponReward:
		{
			switch (lang){
				case LanguageType.English: return "Coupon reward";
				case LanguageType.Korean: return "쿠폰 보상"; 
			case LanguageType.Japanese: return "クーポン報酬";
			case LanguageType.ChineseSm: return "优惠券奖励";
			case LanguageType.ChineseTr: return "优惠券奖励";
			case LanguageType.Russian: return "Награда за купон";
				case LanguageType.French: return "Coupon de récompense";
			case LanguageType.Indonesian: return "Imbalan kupon";
			case LanguageType.Thai: return "รางวัลคูปอง";
			case LanguageType.Vietnamese: return "Mã giảm giá";
			default: return "Coupon reward";
			}
		}
		// Message for a coupon code that cannot be used. Unlike the surrounding coupon codes, all
		// fifteen languages have entries here, so only LanguageType values outside them fall to
		// default.
		case TextCode.CouponFail1:
		{
			switch (lang){
			case LanguageType.English: return "Unavailable coupon.";
			case LanguageType.Korean: return "유효하지 않은 쿠폰코드 입니다."; 
			case LanguageType.Japanese: return "使用できないクーポンです。";
			case LanguageType.ChineseSm: return "优惠券号码不符。";
			case LanguageType.ChineseTr: return "優惠券號碼不符。";
			case LanguageType.Spanish: return "Este cupón no es válido.";
			case LanguageType.Portuguese: return "Este cupom não é válido.";
			case LanguageType.Russian: return "Этот купон недействителен.";
			case LanguageType.Italian: return "Questo coupon non è valido.";
			case LanguageType.German: return "Dieser Gutschein ist nicht gültig.";
			case LanguageType.French: return "Ce coupon n'est pas valide.";
			case LanguageType.Indonesian: return "Kupon ini tidak valid.";
			case LanguageType.Thai: return "คูปองนี้ไม่ถูกต้อง";
			case LanguageType.Arabic: return "هذه القسيمة غير صالحة.";
			case LanguageType.Vietnamese: return "Phiếu giảm giá này không hợp lệ.";
			default: return "Unavailable coupon.";
			}
		}
		// Message for a coupon code already used. It is fully covered like CouponFail1, and the
		// two codes keep their texts independent so each failure reason has its own message.
		case TextCode.CouponFail2:
		{
			switch (lang){
				case LanguageType.English: return "A coupon has already been used.";
				case LanguageType.Korean: return "이미 사용된 쿠폰 코드입니다."; 
			case LanguageType.Japanese: return "すでに使用済のクーポン番号です。";
			case LanguageType.ChineseSm: return "该优惠券已使用。";
			case LanguageType.ChineseTr: return "該優惠券已使用。";
			case LanguageType.Spanish: return "Este cupón ya ha sido utilizado.";
			case LanguageType.Portuguese: return "Este cupom já foi usado.";
			case LanguageType.Russian: return "Этот купон уже был использован.";
			case LanguageType.Italian: return "Questo coupon è già stato utilizzato.";
			case LanguageType.German: return "Dieser Gutschein wurde bereits verwendet.";
			case LanguageType.French: return "Ce coupon a déjà été utilisé.";
			case LanguageType.Indonesian: return "Kupon ini sudah digunakan.";
			case LanguageType.Thai: return "คูปองนี้ถูกใช้ไปแล้ว";
			case LanguageType.Arabic: return "تم استخدام هذه القسيمة بالفعل.";
			case LanguageType.Vietnamese: return "Phiếu giảm giá này đã được sử dụng.";
			default: return "A coupon has already been used.";
			}
		}
		// Close label covering the usual ten languages. Spanish, Portuguese, Italian, German and
		// Arabic read "Close" from default.
		case TextCode.Close:
		{
			switch (lang){
				case LanguageType.English: return "Close";
				case LanguageType.Korean: return "닫기"; 
			case LanguageType.Japanese: return "閉じる";
			case LanguageType.ChineseSm: return "关闭";
			case LanguageType.ChineseTr: return "关闭";
			case LanguageType.Russian: return "Закрыть";
			case LanguageType.Indonesian: return "Tutup";
			case LanguageType.Thai: return "ปิด";
			case LanguageType.Vietnamese: return "Đóng";
			case LanguageType.French: return "Fermer";
			default: return "Close";
			}
		}
		// Resume label with English, Korean and Japanese only. English and default are stored in
		// capitals, so every other language gets "RESUME" in upper case.
		case TextCode.Resume:
		{
			switch (lang){
					case LanguageType.English: return "RESUME";
					case LanguageType.Korean: return "계속하기"; 
			case LanguageType.Japanese: return "続ける";
			default: return "RESUME";
			}
		}
		// Restart label with the same three-language coverage as Resume. The Japanese literal
		// means retry, and English and default return "RESTART" in capitals.
		case TextCode.Restart:
		{
			switch (lang){
					case LanguageType.English: return "RESTART";
					case LanguageType.Korean: return "재시작"; 
			case LanguageType.Japanese: return "リトライ";
			default: return "RESTART";
			}
		}
		// Description of removing advertisements through a purchase. The Korean and Chinese
		// literals differ in content from English, and the Chinese ones repeat wording from
		// Tutorial1. Each entry is returned exactly as stored, and default equals English.
		case TextCode.RemoveAdDesc:
		{
			switch (lang){
				case LanguageType.English: return "If you purchase an in-game item, you can remove the ads and play without interruptions.";
				case LanguageType.Korean: return "광고제거하고 즐겁게 후르츠크러쉬를 즐기세요"; 
			case LanguageType.ChineseSm: return "购买游戏内删除广告的商品，收集提示数字的水果！";
			case LanguageType.ChineseTr: return "購買刪除廣告商品，收集所提示數量的水果！";
			case LanguageType.Japanese: return "ゲーム内の広告を非表示にする商品を購入すると、より快適に プレイすることができます。";
			case LanguageType.Spanish: return "Si haces una compra dentro del juego, podrás eliminar los anuncios y jugar sin interrupciones.";
			case LanguageType.Portuguese: return "Se comprares um artigo do jogo, podes eliminar a publicidade e jogar sem interrupções.";
			case LanguageType.Russian: return "Чтобы удалить рекламу и играть без ограничений, соверши покупку в игре.";
			case LanguageType.Italian: return "Se acquisti oggetti di gioco, potrai eliminare le pubblicità e giocare senza interruzioni.";
			case LanguageType.German: return "Wenn du einen Gegenstand im Spiel kaufst, kannst du die Werbung abschalten und ohne Unterbrechungen spielen.";
			case LanguageType.French: return "Si vous achetez un objet dans le jeu, vous pouvez faire disparaître les pubs et jouer sans interruptions.";
			case LanguageType.Indonesian: return "Jika kamu membeli item dalam permainan, kami bisa menghilangkan iklan dan bermain tanpa gangguan.";
			case LanguageType.Thai: return "หากคุณซื้อไอเทมในเกม คุณสามารถลบโฆษณาและเล่นได้โดยปราศจากสิ่งรบกวน";
			case LanguageType.Arabic: return "إذا اشتريت أي عنصر داخل اللعبة، يمكنك إزالة الإعلانات واللعب دون تقطع.";
			case LanguageType.Vietnamese: return "Nếu bạn mua một vật phẩm trong trò chơi, bạn có thể xóa các quảng cáo và chơi mà không bị gián đoạn.";
			default: return "If you purchase an in-game item, you can remove the ads and play without interruptions.";
			}
		}
		// Treasure box label. All fifteen languages are present, and ChineseTr and Japanese return
		// the same two characters.
		case TextCode.TreasureBox:
		{
			switch (lang){
				case LanguageType.English: return "Treasure Box";
				case LanguageType.Korean: return "보물상자"; 
			case LanguageType.ChineseSm: return "宝箱";
			case LanguageType.ChineseTr: return "寶箱";
			case LanguageType.Japanese: return "宝箱";
			case LanguageType.Spanish: return "Caja del tesoro";
			case LanguageType.Portuguese: return "Caixa de tesouro";
			case LanguageType.Russian: return "Шкатулка с сокровищами";
			case LanguageType.Italian: return "Scatola del tesoro";
			case LanguageType.German: return "Schatzkiste";
			case LanguageType.French: return "Coffre au trésor";
			case LanguageType.Indonesian: return "Kotak Harta Karun";
			case LanguageType.Thai: return "กล่องสมบัติ";
			case LanguageType.Arabic: return "صندوق الكنز";
			case LanguageType.Vietnamese: return "Hộp kho báu";
			default: return "Treasure Box";
			}
		}
		// Short success label for a purchase. It is separate from PurchaseComplete below, which
		// returns a fuller sentence. The Indonesian literal starts with a lowercase letter.
		case TextCode.PurchaseSuccess:
		{
			switch (lang){
				case LanguageType.English: return "Purchase Success";
				case LanguageType.Korean: return "구매 성공"; 
			case LanguageType.ChineseSm: return "购买成功";
			case LanguageType.ChineseTr: return "購買成功";
			case LanguageType.Japanese: return "購入成功";
			case LanguageType.Spanish: return "Éxito de compra";
			case LanguageType.Portuguese: return "Sucesso de Compra";
			case LanguageType.Russian: return "Покупка успеха";
			case LanguageType.Italian: return "Acquista successo";
			case LanguageType.German: return "Kauferfolg";
			case LanguageType.French: return "Succès d'achat";
			case LanguageType.Indonesian: return "pembelian Sukses";
			case LanguageType.Thai: return "ซื้อสำเร็จ";
			case LanguageType.Arabic: return "شراء النجاح";
			case LanguageType.Vietnamese: return "Mua hàng thành công";
			default: return "Purchase Success";
			}
		}
		// Short failure label for a purchase. The ChineseSm and ChineseTr cases return identical
		// characters. All fifteen languages have a case.
		case TextCode.PurchaseFailed:
		{
			switch (lang){
			case LanguageType.English: return "Purchase failed";
			case LanguageType.Korean: return "구매 실패"; 
			case LanguageType.ChineseSm: return "购买失败";
			case LanguageType.ChineseTr: return "购买失败";
			case LanguageType.Japanese: return "購入に失敗";
			case LanguageType.Spanish: return "Compra fallida";
			case LanguageType.Portuguese: return "Compra falhou";
			case LanguageType.Russian: return "Покупка не удалась";
			case LanguageType.Italian: return "Acquisto fallito";
			case LanguageType.German: return "Kauf gescheitert";
			case LanguageType.French: return "L'achat a échoué";
			case LanguageType.Indonesian: return "Pembelian gagal";
			case LanguageType.Thai: return "ซื้อล้มเหลว";
			case LanguageType.Arabic: return "الشراء لم ينجح";
			case LanguageType.Vietnamese: return "Giao dịch thất bại";
			default: return "Purchase failed";
			}
		}
		// Sentence stating that a purchase is finished, the fuller counterpart of PurchaseSuccess.
		// Default equals English.
		case TextCode.PurchaseComplete:
		{
			switch (lang){
				case LanguageType.English: return "Purchase is complete";
				case LanguageType.Korean: return "구매가 완료 되었습니다"; 
			case LanguageType.ChineseSm: return "购买完成。";
			case LanguageType.ChineseTr: return "購買完成。";
			case LanguageType.Japanese: return "購入しました。";
			case LanguageType.Spanish: return "Compra es completa";
			case LanguageType.Portuguese: return "Compra está completa";
			case LanguageType.Russian: return "Покупка завершена";
			case LanguageType.Italian: return "L'acquisto è completo";
			case LanguageType.German: return "Der Kauf ist abgeschlossen";
			case LanguageType.French: return "L'achat est terminé";
			case LanguageType.Indonesian: return "Pembelian selesai";
			case LanguageType.Thai: return "ซื้อเสร็จสม";
			case LanguageType.Arabic: return "اكتمال الشراء";
			case LanguageType.Vietnamese: return "Mua xong";
			default: return "Purchase is complete";
			}
		}
		// Label for the gift mailbox. Several entries, including Italian and Indonesian, return
		// the English words unchanged, and Russian and Thai mix English with their own script.
		case TextCode.GiftMail:
		{
			switch (lang){
			case LanguageType.English: return "Gift-mail";
			case LanguageType.Korean: return "선물 우편"; 
			case LanguageType.ChineseSm: return "礼邮件";
			case LanguageType.ChineseTr: return "禮郵件";
			case LanguageType.Japanese: return "プレゼント";
			case LanguageType.Spanish: return "Correo de regalo";
			case LanguageType.Portuguese: return "Correio de presente";
			case LanguageType.Russian: return "Gift-почта";
			case LanguageType.Italian: return "Gift-mail";
			case LanguageType.German: return "Geschenk-Mail";
			case LanguageType.French: return "Cadeau-mail";
			case LanguageType.Indonesian: return "Gift-mail";
			case LanguageType.Thai: return "ของขวัญ-mail";
			case LanguageType.Arabic: return "هدية الإلكتروني";
			case LanguageType.Vietnamese: return "Quà tặng";
			default: return "Gift-mail";
			}
		}
		// Short coupon failure heading, separate from CouponFail1 and CouponFail2, which give
		// reasons. The inner switch line is indented one level deeper than in other blocks, which
		// is whitespace only. Italian returns the English words.
		case TextCode.CouponFail:
		{
				switch (lang){
				case LanguageType.English: return "Coupon Failure";
				case LanguageType.Korean: return "지급 실패"; 
			case LanguageType.ChineseSm: return "优惠券失败";
			case LanguageType.ChineseTr: return "優惠券失敗";
			case LanguageType.Japanese: return "支給失敗";
			case LanguageType.Spanish: return "Falla de cupón";
			case LanguageType.Portuguese: return "Falha de cupom";
			case LanguageType.Russian: return "Сбой купона";
			case LanguageType.Italian: return "Coupon Failure";
			case LanguageType.German: return "Coupon Ausfallen";
			case LanguageType.French: return "Échec du coupon";
			case LanguageType.Indonesian: return "Gagal Kupon";
			case LanguageType.Thai: return "คูปองล้มเหลว";
			case LanguageType.Arabic: return "فشل القسيمة";
			case LanguageType.Vietnamese: return "phiếu giảm giá Fail";
			default: return "Coupon Failure";
			}
		}
		// Invitation to try various stages. The Indonesian literal ends with a trailing space, so
		// that language's result is one character longer than its visible text.
		case TextCode.ChallengeStage:
		{
			switch (lang){
				case LanguageType.English: return "Challenge various stage!";
				case LanguageType.Korean: return "다양한 미션에 도전해보세요!"; 
			case LanguageType.ChineseSm: return "挑战各个阶段。";
			case LanguageType.ChineseTr: return "挑戰各個階段。";
			case LanguageType.Japanese: return "いろんなミッションに挑戦してください！";
			case LanguageType.Spanish: return "Desafía varias etapas!";
			case LanguageType.Portuguese: return "Desafie vários estágios!";
			case LanguageType.Russian: return "Бросьте вызов различным этапам!";
			case LanguageType.Italian: return "Sfida vari palchi!";
			case LanguageType.German: return "Fordere verschiedene Etappen heraus!";
			case LanguageType.French: return "Défi divers stades!";
			case LanguageType.Indonesian: return "Tantang berbagai tahap! ";
			case LanguageType.Thai: return "ท้าทายด่านต่างๆ!";
			case LanguageType.Arabic: return "تحدي مراحل متنوعة!";
			case LanguageType.Vietnamese: return "Thách thức giai đoạn khác nhau!";
			default: return "Challenge various stage!";
			}
		}
		// Coupon success heading, the counterpart of CouponFail. All fifteen listed languages have
		// their own entry, and Italian returns the English words unchanged.
		case TextCode.CouponSuccess:
		{
			switch (lang){
			case LanguageType.English: return "Coupon Success";
			case LanguageType.Korean: return "지급 성공"; 
			case LanguageType.ChineseSm: return "优惠券成功";
			case LanguageType.ChineseTr: return "優惠券成功";
			case LanguageType.Japanese: return "支給成功";
			case LanguageType.Spanish: return "Éxito de cupón";
			case LanguageType.Portuguese: return "Sucesso de cupão";
			case LanguageType.Russian: return "Купон Успех";
			case LanguageType.Italian: return "Coupon Success";
			case LanguageType.German: return "Coupon-Erfolg";
			case LanguageType.French: return "Succès du coupon";
			case LanguageType.Indonesian: return "Sukses kupon";
			case LanguageType.Thai: return "ความสำเร็จของคูปอง";
			case LanguageType.Arabic: return "نجاح القسيمة";
			case LanguageType.Vietnamese: return "Phiếu giảm giá thành công";
			default: return "Coupon Failure";
			}
		}
		// Coin label with English, Korean and Japanese entries only. Every other language reads
		// "Coin" through default.
		case TextCode.Coin:
		{
			switch (lang){
				case LanguageType.English: return "Coin";
				case LanguageType.Korean: return "코인"; 
			case LanguageType.Japanese: return "コイン";
			default: return "Coin";
			}
		}
		// Question asked before saving data, paired with SaveSuccess and LoadData. The ChineseSm
		// and ChineseTr cases return the same characters. All fifteen languages are covered, and
		// default equals English.
		case TextCode.SaveData:
		{
			switch (lang){
				case LanguageType.English: return "Do you want to save the data?";
				case LanguageType.Korean: return "데이터를 저장하시겠습니까?"; 
			case LanguageType.ChineseSm: return "您想保存数据吗？";
			case LanguageType.ChineseTr: return "您想保存数据吗？";
			case LanguageType.Japanese: return "データをセーブしますか？";
			case LanguageType.Spanish: return "¿Quieres guardar los datos?";
			case LanguageType.Portuguese: return "Deseja guardar os dados?";
			case LanguageType.Russian: return "Вы хотите сохранить данные?";
			case LanguageType.Italian: return "Vuoi salvare i dati?";
			case LanguageType.German: return "Möchtest du die Daten speichern?";
			case LanguageType.French: return "Voulez-vous sauvegarder les données?";
			case LanguageType.Indonesian: return "Apakah anda ingin menyimpan data?";
			case LanguageType.Thai: return "คุณต้องการบันทึกข้อมูลหรือไม่?";
			case LanguageType.Arabic: return "هل تريد حفظ البيانات؟";
			case LanguageType.Vietnamese: return "Bạn có muốn lưu dữ liệu?";
			default: return "Do you want to save the data?";
			}
		}
	}
	// Reached only when code matches none of the outer cases, because every case block returns on
	// all paths. A caller asking for an unlisted TextCode, or for an integer cast to TextCode
	// outside the named values, therefore gets an empty string instead of an exception and should
	// treat empty as "no text".
	return string.Empty;
	}
}
