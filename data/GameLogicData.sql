-- Config database shipped with the game: GameLogicData.db3 is built from this file.
-- The 42 tables ToolKitBaseDBManager loads, in load order. Columns are read by POSITION
-- (SELECT *, GetInt32(0), GetString(1), ...), so only column order, count and storage type matter.
-- INTEGER for GetInt32/GetBoolean (0/1), TEXT for GetString, Fix64 text ("1.5") and "x y z" vectors,
-- REAL for GetFloat. Every cell NOT NULL: Mono.Data.Sqlite throws InvalidCastException on NULL or a wrong type.
-- "xx" means none. Tables may be empty; rows are only what the jobs need.
-- Ids: main city scene 1 (GameControllerHelper.MAIN_CITY_RES_ID), battle scene 101, arena levels 1-2,
-- cards 101-113 (CardType = CharFunc = CharType id; a new player's first deck is 102, 103, 104, 110, 112, 113),
-- towers 10001-10005, CharAttribute id = CharType*10 + level.
BEGIN TRANSACTION;

CREATE TABLE "TranslationList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Chineses" TEXT NOT NULL, "Vietnam" TEXT NOT NULL, "TraditionalChinese" TEXT NOT NULL, "Bahasa" TEXT NOT NULL);  -- ConfigTranslationList: 5 cols
INSERT INTO "TranslationList" VALUES (1, 'UI_图标_年龄限制', 'UI_图标_年龄限制', 'UI_图标_年龄限制', 'UI_图标_年龄限制');
INSERT INTO "TranslationList" VALUES (2, '用户名不能为空！', 'Username must not be empty!', '用户名不能为空！', 'Username must not be empty!');
INSERT INTO "TranslationList" VALUES (3, '密码不能为空！', 'Password must not be empty!', '密码不能为空！', 'Password must not be empty!');
INSERT INTO "TranslationList" VALUES (4, '用户名长度必须为6-20位！', 'Username must be 6-20 characters long!', '用户名长度必须为6-20位！', 'Username must be 6-20 characters long!');
INSERT INTO "TranslationList" VALUES (5, '密码长度必须为6-20位！', 'Password must be 6-20 characters long!', '密码长度必须为6-20位！', 'Password must be 6-20 characters long!');
INSERT INTO "TranslationList" VALUES (6, '两次输入的密码不相同，请检查！', 'The two passwords differ, please check!', '两次输入的密码不相同，请检查！', 'The two passwords differ, please check!');
INSERT INTO "TranslationList" VALUES (7, '服务器正在维护，请选择其他服务器或稍后重试！', 'The server is under maintenance. Choose another server or try again later!', '服务器正在维护，请选择其他服务器或稍后重试！', 'The server is under maintenance. Choose another server or try again later!');
INSERT INTO "TranslationList" VALUES (8, '用户名不存在，请重新输入！', 'This username does not exist, please enter it again!', '用户名不存在，请重新输入！', 'This username does not exist, please enter it again!');
INSERT INTO "TranslationList" VALUES (9, '用户密码错误，请重新输入！', 'Wrong password, please enter it again!', '用户密码错误，请重新输入！', 'Wrong password, please enter it again!');
INSERT INTO "TranslationList" VALUES (10, '验证失败！', 'Verification failed!', '验证失败！', 'Verification failed!');
INSERT INTO "TranslationList" VALUES (11, '服务器正在维护！', 'The server is under maintenance!', '服务器正在维护！', 'The server is under maintenance!');
INSERT INTO "TranslationList" VALUES (12, '开服剩余时间：', 'Server opens in: ', '开服剩余时间：', 'Server opens in: ');
INSERT INTO "TranslationList" VALUES (13, '登录失败，请检查网络后重试！', 'Login failed. Check the network and try again!', '登录失败，请检查网络后重试！', 'Login failed. Check the network and try again!');
INSERT INTO "TranslationList" VALUES (14, '注册成功！', 'Registration successful!', '注册成功！', 'Registration successful!');
INSERT INTO "TranslationList" VALUES (15, '用户名已存在！', 'This username is already taken!', '用户名已存在！', 'This username is already taken!');
INSERT INTO "TranslationList" VALUES (16, '和服务器断开连接，点击确定重新连接', 'Disconnected from the server. Tap OK to reconnect.', '和服务器断开连接，点击确定重新连接', 'Disconnected from the server. Tap OK to reconnect.');
INSERT INTO "TranslationList" VALUES (17, '联盟功能在三级时开启!', 'Clans open at level 3!', '联盟功能在三级时开启!', 'Clans open at level 3!');
INSERT INTO "TranslationList" VALUES (18, '没有体力了，继续战斗不能获锦囊，是否仍要进入战斗?', 'No energy left: a battle now gives no chest. Enter the battle anyway?', '没有体力了，继续战斗不能获锦囊，是否仍要进入战斗?', 'No energy left: a battle now gives no chest. Enter the battle anyway?');
INSERT INTO "TranslationList" VALUES (19, 'Max', 'Max', 'Max', 'Max');
INSERT INTO "TranslationList" VALUES (20, '无', 'None', '无', 'None');
INSERT INTO "TranslationList" VALUES (21, '升级卡牌和在联盟中捐献卡牌可以获得经验。', 'Upgrade cards and donate cards in your clan to gain experience.', '升级卡牌和在联盟中捐献卡牌可以获得经验。', 'Upgrade cards and donate cards in your clan to gain experience.');
INSERT INTO "TranslationList" VALUES (22, '竞技模式中可以获得声望；声望提高可以进入更高阶的战场。', 'Arena battles earn honor; more honor opens higher arenas.', '竞技模式中可以获得声望；声望提高可以进入更高阶的战场。', 'Arena battles earn honor; more honor opens higher arenas.');
INSERT INTO "TranslationList" VALUES (23, '有体力时，竞技模式获胜可获得锦囊；体力每小时回复一点。', 'With energy, an arena win earns a chest; energy refills one point per hour.', '有体力时，竞技模式获胜可获得锦囊；体力每小时回复一点。', 'With energy, an arena win earns a chest; energy refills one point per hour.');
INSERT INTO "TranslationList" VALUES (24, '今天体力购买次数已用完\n明天再来吧!', 'No energy purchases left today. Come back tomorrow!', '今天体力购买次数已用完\n明天再来吧!', 'No energy purchases left today. Come back tomorrow!');
INSERT INTO "TranslationList" VALUES (25, '确认', 'OK', '确认', 'OK');
INSERT INTO "TranslationList" VALUES (26, '取消', 'Cancel', '取消', 'Cancel');
INSERT INTO "TranslationList" VALUES (27, '粮草不足', 'Not enough food', '粮草不足', 'Not enough food');
INSERT INTO "TranslationList" VALUES (28, '尚未选择卡牌', 'No card selected', '尚未选择卡牌', 'No card selected');
INSERT INTO "TranslationList" VALUES (29, '确定要这样做么?', 'Are you sure?', '确定要这样做么?', 'Are you sure?');
INSERT INTO "TranslationList" VALUES (30, '退出锦标赛将损失所有的报名费用?', 'Leaving the tournament loses the whole entry fee. Leave?', '退出锦标赛将损失所有的报名费用?', 'Leaving the tournament loses the whole entry fee. Leave?');
INSERT INTO "TranslationList" VALUES (31, '锦标赛已结束，将退还所有报名费用', 'The tournament has ended; the entry fee will be refunded', '锦标赛已结束，将退还所有报名费用', 'The tournament has ended; the entry fee will be refunded');
INSERT INTO "TranslationList" VALUES (32, '退出锦标赛将损失所有的奖励?', 'Leaving the tournament loses all rewards. Leave?', '退出锦标赛将损失所有的奖励?', 'Leaving the tournament loses all rewards. Leave?');
INSERT INTO "TranslationList" VALUES (33, '购买卡牌成功！', 'Card bought!', '购买卡牌成功！', 'Card bought!');
INSERT INTO "TranslationList" VALUES (34, '购买铜板成功！', 'Gold bought!', '购买铜板成功！', 'Gold bought!');
INSERT INTO "TranslationList" VALUES (35, '购买体力成功', 'Energy bought', '购买体力成功', 'Energy bought');
INSERT INTO "TranslationList" VALUES (36, '元宝不足', 'Not enough diamonds', '元宝不足', 'Not enough diamonds');
INSERT INTO "TranslationList" VALUES (37, '次数已达上限', 'Daily limit reached', '次数已达上限', 'Daily limit reached');
INSERT INTO "TranslationList" VALUES (38, '体力已满', 'Energy is full', '体力已满', 'Energy is full');
INSERT INTO "TranslationList" VALUES (39, '其它错误', 'Other error', '其它错误', 'Other error');
INSERT INTO "TranslationList" VALUES (40, '等待比赛开始中...', 'Waiting for the match to start...', '等待比赛开始中...', 'Waiting for the match to start...');
INSERT INTO "TranslationList" VALUES (41, '联盟通知将于24小时后再次开启!', 'Clan notices open again in 24 hours!', '联盟通知将于24小时后再次开启!', 'Clan notices open again in 24 hours!');
INSERT INTO "TranslationList" VALUES (42, '名字非法', 'Invalid name', '名字非法', 'Invalid name');
INSERT INTO "TranslationList" VALUES (43, '名字过短，最少3个字符', 'Name too short, at least 3 characters', '名字过短，最少3个字符', 'Name too short, at least 3 characters');
INSERT INTO "TranslationList" VALUES (44, '名字过长', 'Name too long', '名字过长', 'Name too long');
INSERT INTO "TranslationList" VALUES (45, '名字已存在', 'Name already taken', '名字已存在', 'Name already taken');
INSERT INTO "TranslationList" VALUES (46, '胜利', 'Victory', '胜利', 'Victory');
INSERT INTO "TranslationList" VALUES (47, '失败', 'Defeat', '失败', 'Defeat');
INSERT INTO "TranslationList" VALUES (48, '平手', 'Draw', '平手', 'Draw');
INSERT INTO "TranslationList" VALUES (49, '秒', 's', '秒', 's');
INSERT INTO "TranslationList" VALUES (50, '您', 'You', '您', 'You');
INSERT INTO "TranslationList" VALUES (51, ' 您 ', ' you ', ' 您 ', ' you ');
INSERT INTO "TranslationList" VALUES (52, '对手', 'Opponent', '对手', 'Opponent');
INSERT INTO "TranslationList" VALUES (53, '您当前没有任何锦囊，是否前往商店购买锦囊？', 'You have no chests. Go to the shop to buy one?', '您当前没有任何锦囊，是否前往商店购买锦囊？', 'You have no chests. Go to the shop to buy one?');
INSERT INTO "TranslationList" VALUES (54, '您当前体力已耗尽，即使战斗胜利也无法获得锦囊\n确定要开始战斗吗？', 'You are out of energy: even a win gives no chest. Start the battle?', '您当前体力已耗尽，即使战斗胜利也无法获得锦囊\n确定要开始战斗吗？', 'You are out of energy: even a win gives no chest. Start the battle?');
INSERT INTO "TranslationList" VALUES (55, '竞技模式', 'Arena mode', '竞技模式', 'Arena mode');
INSERT INTO "TranslationList" VALUES (56, '休闲模式', 'Fun mode', '休闲模式', 'Fun mode');
INSERT INTO "TranslationList" VALUES (57, '新兵训练', 'Recruit training', '新兵训练', 'Recruit training');
INSERT INTO "TranslationList" VALUES (58, '休闲模式胜利可获得铜板奖励；当有体力时，有几率获得锦囊奖励并扣除1点体力', 'Fun mode wins give gold; with energy a win may also give a chest for 1 energy', '休闲模式胜利可获得铜板奖励；当有体力时，有几率获得锦囊奖励并扣除1点体力', 'Fun mode wins give gold; with energy a win may also give a chest for 1 energy');
INSERT INTO "TranslationList" VALUES (59, '暂时未解锁', 'Not unlocked yet', '暂时未解锁', 'Not unlocked yet');
INSERT INTO "TranslationList" VALUES (60, '确定要退出联盟吗?', 'Leave the clan?', '确定要退出联盟吗?', 'Leave the clan?');
INSERT INTO "TranslationList" VALUES (61, '您的输入含有非法关键字，请修改后重新输入', 'Your text contains forbidden words, please change it', '您的输入含有非法关键字，请修改后重新输入', 'Your text contains forbidden words, please change it');
INSERT INTO "TranslationList" VALUES (62, '前', ' ago', '前', ' ago');
INSERT INTO "TranslationList" VALUES (63, '铜板不足，前往商店购买', 'Not enough gold. Go to the shop?', '铜板不足，前往商店购买', 'Not enough gold. Go to the shop?');
INSERT INTO "TranslationList" VALUES (64, '元宝不足，前往商店购买', 'Not enough diamonds. Go to the shop?', '元宝不足，前往商店购买', 'Not enough diamonds. Go to the shop?');
INSERT INTO "TranslationList" VALUES (65, '完成新手训练之后开启', 'Opens after the recruit training', '完成新手训练之后开启', 'Opens after the recruit training');
INSERT INTO "TranslationList" VALUES (66, '请求已发送', 'Request sent', '请求已发送', 'Request sent');
INSERT INTO "TranslationList" VALUES (67, '请先提高声望', 'Raise your honor first', '请先提高声望', 'Raise your honor first');
INSERT INTO "TranslationList" VALUES (68, '您已离开联盟', 'You have left the clan', '您已离开联盟', 'You have left the clan');
INSERT INTO "TranslationList" VALUES (69, '请输入内容', 'Please enter some text', '请输入内容', 'Please enter some text');
INSERT INTO "TranslationList" VALUES (70, '联盟名字请至少输入3个字符', 'A clan name needs at least 3 characters', '联盟名字请至少输入3个字符', 'A clan name needs at least 3 characters');
INSERT INTO "TranslationList" VALUES (71, '米', 'm', '米', 'm');
INSERT INTO "TranslationList" VALUES (72, '级', ' lv', '级', ' lv');
INSERT INTO "TranslationList" VALUES (73, '秒/点', 's/pt', '秒/点', 's/pt');
INSERT INTO "TranslationList" VALUES (74, '一阶战场', 'Arena 1', '一阶战场', 'Arena 1');
INSERT INTO "TranslationList" VALUES (75, '二阶战场', 'Arena 2', '二阶战场', 'Arena 2');
INSERT INTO "TranslationList" VALUES (76, '青铜竞技场', 'Bronze Field', '青铜竞技场', 'Bronze Field');
INSERT INTO "TranslationList" VALUES (77, '白银竞技场', 'Silver Field', '白银竞技场', 'Silver Field');
INSERT INTO "TranslationList" VALUES (78, '升级卡牌可以提高它的生命和伤害。', 'Upgrading a card raises its hitpoints and damage.', '升级卡牌可以提高它的生命和伤害。', 'Upgrading a card raises its hitpoints and damage.');
INSERT INTO "TranslationList" VALUES (79, '粮草会随时间慢慢恢复，合理安排出兵顺序。', 'Food refills over time: plan the order of your cards.', '粮草会随时间慢慢恢复，合理安排出兵顺序。', 'Food refills over time: plan the order of your cards.');
INSERT INTO "TranslationList" VALUES (80, '摧毁对方的主城即可立刻获胜。', 'Destroy the enemy king tower to win at once.', '摧毁对方的主城即可立刻获胜。', 'Destroy the enemy king tower to win at once.');
INSERT INTO "TranslationList" VALUES (81, '剑士', 'Swordsman', '剑士', 'Swordsman');
INSERT INTO "TranslationList" VALUES (82, '可靠的近战步兵。', 'A steady melee foot soldier.', '可靠的近战步兵。', 'A steady melee foot soldier.');
INSERT INTO "TranslationList" VALUES (83, '弓箭手', 'Archers', '弓箭手', 'Archers');
INSERT INTO "TranslationList" VALUES (84, '两名从远处射击的弓手。', 'Two archers that shoot from afar.', '两名从远处射击的弓手。', 'Two archers that shoot from afar.');
INSERT INTO "TranslationList" VALUES (85, '枪兵', 'Spearmen', '枪兵', 'Spearmen');
INSERT INTO "TranslationList" VALUES (86, '三名廉价的长枪兵。', 'Three cheap spearmen.', '三名廉价的长枪兵。', 'Three cheap spearmen.');
INSERT INTO "TranslationList" VALUES (87, '骑兵', 'Cavalry', '骑兵', 'Cavalry');
INSERT INTO "TranslationList" VALUES (88, '快速冲锋的骑手。', 'A fast charging rider.', '快速冲锋的骑手。', 'A fast charging rider.');
INSERT INTO "TranslationList" VALUES (89, '盾卫', 'Shield Guard', '盾卫', 'Shield Guard');
INSERT INTO "TranslationList" VALUES (90, '生命很高的重甲卫兵。', 'A heavily armoured guard with high hitpoints.', '生命很高的重甲卫兵。', 'A heavily armoured guard with high hitpoints.');
INSERT INTO "TranslationList" VALUES (91, '将军', 'General', '将军', 'General');
INSERT INTO "TranslationList" VALUES (92, '统领战场的将领。', 'A commander who leads the field.', '统领战场的将领。', 'A commander who leads the field.');
INSERT INTO "TranslationList" VALUES (93, '箭塔', 'Arrow Tower', '箭塔', 'Arrow Tower');
INSERT INTO "TranslationList" VALUES (94, '守护己方半场的箭塔。', 'A tower that guards your side.', '守护己方半场的箭塔。', 'A tower that guards your side.');
INSERT INTO "TranslationList" VALUES (95, '投石车', 'Catapult', '投石车', 'Catapult');
INSERT INTO "TranslationList" VALUES (96, '远程攻击建筑的器械。', 'A siege engine that hits buildings from afar.', '远程攻击建筑的器械。', 'A siege engine that hits buildings from afar.');
INSERT INTO "TranslationList" VALUES (97, '打得好！', 'Well played!', '打得好！', 'Well played!');
INSERT INTO "TranslationList" VALUES (11001, '已签到', 'Signed in', '已签到', 'Signed in');
INSERT INTO "TranslationList" VALUES (11002, '签到', 'Sign in', '签到', 'Sign in');
INSERT INTO "TranslationList" VALUES (11003, '第{*}天', 'Day {*}', '第{*}天', 'Day {*}');
INSERT INTO "TranslationList" VALUES (11004, '天', ' days', '天', ' days');
INSERT INTO "TranslationList" VALUES (11005, '签到奖励', 'Sign-in reward', '签到奖励', 'Sign-in reward');
INSERT INTO "TranslationList" VALUES (11006, '累计签到奖励', 'Sign-in streak reward', '累计签到奖励', 'Sign-in streak reward');
INSERT INTO "TranslationList" VALUES (11007, '获得如下奖励：', 'You received:', '获得如下奖励：', 'You received:');
INSERT INTO "TranslationList" VALUES (11008, '成功领取如下物品：', 'Received:', '成功领取如下物品：', 'Received:');
INSERT INTO "TranslationList" VALUES (11009, '礼包码领取成功！', 'Gift code redeemed!', '礼包码领取成功！', 'Gift code redeemed!');
INSERT INTO "TranslationList" VALUES (11010, '礼包码无效', 'This gift code is not valid', '礼包码无效', 'This gift code is not valid');
INSERT INTO "TranslationList" VALUES (11011, '礼包码已使用', 'This gift code has already been used', '礼包码已使用', 'This gift code has already been used');
INSERT INTO "TranslationList" VALUES (11012, '已开启', 'On', '已开启', 'On');
INSERT INTO "TranslationList" VALUES (11013, '已关闭', 'Off', '已关闭', 'Off');
INSERT INTO "TranslationList" VALUES (11014, '今日已完成', 'Done', '今日已完成', 'Done');
INSERT INTO "TranslationList" VALUES (11015, '领取失败', 'Could not claim the reward', '领取失败', 'Could not claim the reward');
INSERT INTO "TranslationList" VALUES (11016, '欢迎来到竞技场！', 'Welcome to the arena! Sign in every day for rewards.', '欢迎来到竞技场！', 'Welcome to the arena! Sign in every day for rewards.');
INSERT INTO "TranslationList" VALUES (11101, '领取', 'Claim', '领取', 'Claim');
INSERT INTO "TranslationList" VALUES (11102, '已领取', 'Claimed', '已领取', 'Claimed');
INSERT INTO "TranslationList" VALUES (11103, '进行中', 'In progress', '进行中', 'In progress');
INSERT INTO "TranslationList" VALUES (11104, '进度：', 'Progress: ', '进度：', 'Progress: ');
INSERT INTO "TranslationList" VALUES (11105, '无限制', 'No time limit', '无限制', 'No time limit');
INSERT INTO "TranslationList" VALUES (11106, '删除', 'Delete', '删除', 'Delete');
INSERT INTO "TranslationList" VALUES (11107, '剩余时间:', 'Time left: ', '剩余时间:', 'Time left: ');
INSERT INTO "TranslationList" VALUES (11108, '小时', ' h', '小时', ' h');
INSERT INTO "TranslationList" VALUES (11109, '去充值', 'Recharge', '去充值', 'Recharge');
INSERT INTO "TranslationList" VALUES (11201, '距比赛开始还有', 'Starts in ', '距比赛开始还有', 'Starts in ');
INSERT INTO "TranslationList" VALUES (11202, '本次比赛已结束，下次开赛时间还有', 'This tournament is over. The next starts in ', '本次比赛已结束，下次开赛时间还有', 'This tournament is over. The next starts in ');
INSERT INTO "TranslationList" VALUES (11203, '距比赛结束还有', 'Ends in ', '距比赛结束还有', 'Ends in ');
INSERT INTO "TranslationList" VALUES (11204, '初级赛', 'Junior tournament', '初级赛', 'Junior tournament');
INSERT INTO "TranslationList" VALUES (11205, '中级赛', 'Middle tournament', '中级赛', 'Middle tournament');
INSERT INTO "TranslationList" VALUES (11206, '高级赛', 'Senior tournament', '高级赛', 'Senior tournament');
INSERT INTO "TranslationList" VALUES (11207, '冠军赛', 'Final', '冠军赛', 'Final');
INSERT INTO "TranslationList" VALUES (11208, '四强赛', 'Semi-final', '四强赛', 'Semi-final');
INSERT INTO "TranslationList" VALUES (11209, '八强赛', 'Quarter-final', '八强赛', 'Quarter-final');
INSERT INTO "TranslationList" VALUES (11210, '正在等待对手', 'Waiting for an opponent', '正在等待对手', 'Waiting for an opponent');
INSERT INTO "TranslationList" VALUES (11211, '秒后，自动获胜', ' s, then you win by default', '秒后，自动获胜', ' s, then you win by default');
INSERT INTO "TranslationList" VALUES (11212, '秒不备战，自动弃权', ' s to fight, or you forfeit', '秒不备战，自动弃权', ' s to fight, or you forfeit');
INSERT INTO "TranslationList" VALUES (11213, '最多还需要', 'At most ', '最多还需要', 'At most ');
INSERT INTO "TranslationList" VALUES (11214, '轮空', 'Bye', '轮空', 'Bye');
INSERT INTO "TranslationList" VALUES (11215, '冠军', 'Champion', '冠军', 'Champion');
INSERT INTO "TranslationList" VALUES (11216, '亚军', 'Runner-up', '亚军', 'Runner-up');
INSERT INTO "TranslationList" VALUES (11217, '四强', 'Last four', '四强', 'Last four');
INSERT INTO "TranslationList" VALUES (11218, '八强', 'Last eight', '八强', 'Last eight');
INSERT INTO "TranslationList" VALUES (11219, '领取并退出', 'Claim and leave', '领取并退出', 'Claim and leave');
INSERT INTO "TranslationList" VALUES (11220, '退出', 'Leave', '退出', 'Leave');
INSERT INTO "TranslationList" VALUES (11221, '分', ' min', '分', ' min');
INSERT INTO "TranslationList" VALUES (11222, '前往充值', 'Recharge now', '前往充值', 'Recharge now');
INSERT INTO "TranslationList" VALUES (11223, '领取奖励', 'Claim reward', '领取奖励', 'Claim reward');
INSERT INTO "TranslationList" VALUES (11224, '骑士', 'Knight', '骑士', 'Knight');
-- clan and profile: ids 10001-10099
INSERT INTO "TranslationList" VALUES (10001, '盟主', 'Leader', '盟主', 'Leader');
INSERT INTO "TranslationList" VALUES (10002, '副盟主', 'Co-leader', '副盟主', 'Co-leader');
INSERT INTO "TranslationList" VALUES (10003, '长老', 'Elder', '长老', 'Elder');
INSERT INTO "TranslationList" VALUES (10004, '成员', 'Member', '成员', 'Member');
INSERT INTO "TranslationList" VALUES (10005, '允许任何人', 'Anyone can join', '允许任何人', 'Anyone can join');
INSERT INTO "TranslationList" VALUES (10006, '需要批准', 'Invite only', '需要批准', 'Invite only');
INSERT INTO "TranslationList" VALUES (10007, '不可加入', 'Closed', '不可加入', 'Closed');
INSERT INTO "TranslationList" VALUES (10008, '联盟信息', 'Clan info', '联盟信息', 'Clan info');
INSERT INTO "TranslationList" VALUES (10009, '加入了联盟', ' joined the clan', '加入了联盟', ' joined the clan');
INSERT INTO "TranslationList" VALUES (10010, '未加入联盟', 'No clan', '未加入联盟', 'No clan');
INSERT INTO "TranslationList" VALUES (10011, '我的资料', 'My profile', '我的资料', 'My profile');
INSERT INTO "TranslationList" VALUES (10012, '玩家资料', 'Player profile', '玩家资料', 'Player profile');
INSERT INTO "TranslationList" VALUES (10013, '聊天', 'Chat', '聊天', 'Chat');
INSERT INTO "TranslationList" VALUES (10014, '发送', 'Send', '发送', 'Send');
INSERT INTO "TranslationList" VALUES (10015, '等级', 'Level ', '等级', 'Level ');
INSERT INTO "TranslationList" VALUES (10016, '解锁', 'unlocks', '解锁', 'unlocks');
INSERT INTO "TranslationList" VALUES (10017, '可否与我一战！', 'Fancy a friendly battle?', '可否与我一战！', 'Fancy a friendly battle?');
INSERT INTO "TranslationList" VALUES (10018, '亚洲', 'Asia', '亚洲', 'Asia');
INSERT INTO "TranslationList" VALUES (10019, '欧洲', 'Europe', '欧洲', 'Europe');
INSERT INTO "TranslationList" VALUES (10020, '北美洲', 'North America', '北美洲', 'North America');
INSERT INTO "TranslationList" VALUES (10021, '南美洲', 'South America', '南美洲', 'South America');
INSERT INTO "TranslationList" VALUES (10022, '非洲', 'Africa', '非洲', 'Africa');
INSERT INTO "TranslationList" VALUES (10023, '大洋洲', 'Oceania', '大洋洲', 'Oceania');
INSERT INTO "TranslationList" VALUES (10024, '任何地区', 'Anywhere', '任何地区', 'Anywhere');
INSERT INTO "TranslationList" VALUES (10025, '友谊战', 'Friendly battle', '友谊战', 'Friendly battle');
INSERT INTO "TranslationList" VALUES (10026, '战斗中', 'In battle', '战斗中', 'In battle');
INSERT INTO "TranslationList" VALUES (10027, '两军激战中', 'The battle is on', '两军激战中', 'The battle is on');
INSERT INTO "TranslationList" VALUES (10101, '音效_通用_倒计时1_玩家t', 'countdown_1', 'countdown_1', 'countdown_1');
INSERT INTO "TranslationList" VALUES (10102, '音效_通用_倒计时2_玩家t', 'countdown_2', 'countdown_2', 'countdown_2');
INSERT INTO "TranslationList" VALUES (10103, '音效_通用_倒计时3_玩家t', 'countdown_3', 'countdown_3', 'countdown_3');
INSERT INTO "TranslationList" VALUES (10104, '音效_通用_倒计时4_玩家t', 'countdown_4', 'countdown_4', 'countdown_4');
INSERT INTO "TranslationList" VALUES (10105, '音效_通用_倒计时5_玩家t', 'countdown_5', 'countdown_5', 'countdown_5');
INSERT INTO "TranslationList" VALUES (10106, '音效_通用_倒计时6_玩家t', 'countdown_6', 'countdown_6', 'countdown_6');
INSERT INTO "TranslationList" VALUES (10107, '音效_通用_倒计时7_玩家t', 'countdown_7', 'countdown_7', 'countdown_7');
INSERT INTO "TranslationList" VALUES (10108, '音效_通用_倒计时8_玩家t', 'countdown_8', 'countdown_8', 'countdown_8');
INSERT INTO "TranslationList" VALUES (10109, '音效_通用_倒计时9_玩家t', 'countdown_9', 'countdown_9', 'countdown_9');
INSERT INTO "TranslationList" VALUES (10110, '音效_通用_倒计时10_玩家t', 'countdown_10', 'countdown_10', 'countdown_10');

CREATE TABLE "SkillList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ProtoType" TEXT NOT NULL, "Description" TEXT NOT NULL, "AnimationName" TEXT NOT NULL, "TargetType" INTEGER NOT NULL, "MaxDistance" INTEGER NOT NULL, "MinDistance" INTEGER NOT NULL, "SkillMaxCount" INTEGER NOT NULL, "SkillLength" TEXT NOT NULL /*Fix64 text*/, "HitPointList" TEXT NOT NULL, "HitCollision1" TEXT NOT NULL, "HitCollision2" TEXT NOT NULL, "HitCollision3" TEXT NOT NULL, "HitCollision4" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigSkillList: 16 cols
INSERT INTO "SkillList" VALUES (100001, '近战', 'Default', '近战攻击：打锁定的目标。', 'ATTACK', 1, 100, 0, 1, '1', '0.5', 'Circle=1|200|0|0|0|400', 'xx', 'xx', 'xx', '1:Filter=1;Count=1;Effect=SkillDamage|100');
INSERT INTO "SkillList" VALUES (100002, '远射', 'Default', '远程攻击：向锁定的目标射出箭矢。', 'ATTACK', 1, 500, 0, 1, '1', '0.4', 'Circle=1|800|0|0|0|400', 'xx', 'xx', 'xx', '1:Filter=1;Count=1;Effect=Bullet|1|LockTarget|0|100|50|0|1200|1|3');
INSERT INTO "SkillList" VALUES (100003, '塔射', 'Default', '防御塔射击：向锁定的目标射出箭矢。', 'ATTACK', 1, 700, 0, 1, '1', '0.4', 'Circle=1|1000|0|0|0|400', 'xx', 'xx', 'xx', '1:Filter=1;Count=1;Effect=Bullet|1|LockTarget|0|300|0|0|1200|1|3');

CREATE TABLE "SceneList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "ResPath" TEXT NOT NULL, "BGM" TEXT NOT NULL, "BGM60" TEXT NOT NULL, "AddTime" TEXT NOT NULL, "Loading" TEXT NOT NULL, "CenterPoint" TEXT NOT NULL /*"x y z" ints*/, "BluePointList" TEXT NOT NULL, "RedPointList" TEXT NOT NULL, "SceneLogicType" INTEGER NOT NULL);  -- ConfigSceneList: 12 cols
INSERT INTO "SceneList" VALUES (1, '主城', '主城', 'MainCity', 'xx', 'xx', 'xx', 'xx', '0 0 0', 'xx', 'xx', 1);
INSERT INTO "SceneList" VALUES (2, '竞技场', '战斗音乐', 'Arena01', 'bgm_battle', 'bgm_battle_60s', 'bgm_battle_add_time', 'xx', '705 0 945', '705 0 245|420 0 495|990 0 495', '705 0 1645|990 0 1395|420 0 1395', 2);
INSERT INTO "SceneList" VALUES (101, '竞技场', '竞技场', 'Arena01', 'xx', 'xx', 'xx', 'xx', '705 0 945', '705 0 245|420 0 495|990 0 495', '705 0 1645|990 0 1395|420 0 1395', 2);

CREATE TABLE "FilterFunc" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "ExcludeFriend" INTEGER NOT NULL /*bool 0/1*/, "ExcludeNonFriend" INTEGER NOT NULL /*bool 0/1*/, "ExcludeSelf" INTEGER NOT NULL /*bool 0/1*/, "OnlySelf" INTEGER NOT NULL /*bool 0/1*/, "ExcludeBorn" INTEGER NOT NULL /*bool 0/1*/, "ExcludeType" TEXT NOT NULL, "ExcludeNonType" TEXT NOT NULL, "ExcludeCharType" TEXT NOT NULL, "ExcludeNonCharType" TEXT NOT NULL);  -- ConfigFilterFunc: 11 cols
INSERT INTO "FilterFunc" VALUES (1, '敌方单位', 1, 0, 1, 0, 0, 'xx', 'xx', 'xx', 'xx');

CREATE TABLE "AIList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "SearchGuardRadius" INTEGER NOT NULL, "FixGuardRadius" INTEGER NOT NULL, "FilterMask" TEXT NOT NULL, "AISegmentData_0" TEXT NOT NULL, "AISegmentData_1" TEXT NOT NULL, "AISegmentData_2" TEXT NOT NULL);  -- ConfigAIList: 8 cols
INSERT INTO "AIList" VALUES (1, '士兵：攻击附近的兵和建筑', 600, 700, '1|3', 'Skill=0|1', 'xx', 'xx');
INSERT INTO "AIList" VALUES (2, '防御塔：只攻击兵', 750, 750, '1', 'Skill=0|1', 'xx', 'xx');
INSERT INTO "AIList" VALUES (3, '攻城：只攻击建筑', 600, 700, '3', 'Skill=0|1', 'xx', 'xx');

CREATE TABLE "CharType" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "ResNameFriend" TEXT NOT NULL, "ResNameEnemy" TEXT NOT NULL, "ActiveObjectType" INTEGER NOT NULL, "ShapeRadius" INTEGER NOT NULL, "BuildingSize" INTEGER NOT NULL, "GfxBindType" TEXT NOT NULL, "GfxScale" INTEGER NOT NULL, "SpecDeathRate" INTEGER NOT NULL, "SpecDeathGfx" TEXT NOT NULL, "SpecDeathAudio" TEXT NOT NULL, "BloodType" INTEGER NOT NULL, "ShapeHeight" INTEGER NOT NULL, "ShapeWeight" TEXT NOT NULL /*Fix64 text*/, "ShapeScale" TEXT NOT NULL /*Fix64 text*/, "InitHeight" INTEGER NOT NULL, "ShadowLevel" INTEGER NOT NULL, "RotSpeed" TEXT NOT NULL /*Fix64 text*/, "MoveSpeed" INTEGER NOT NULL, "SkillTypeIDList" TEXT NOT NULL, "BeAttackFlashInterval" TEXT NOT NULL /*Fix64 text*/, "BeAttackInterval" TEXT NOT NULL /*Fix64 text*/, "WorkArea" TEXT NOT NULL, "AIFuncID" INTEGER NOT NULL, "MaxHP_Rate" TEXT NOT NULL /*Fix64 text*/, "Damage_Rate" TEXT NOT NULL /*Fix64 text*/);  -- ConfigCharType: 28 cols
INSERT INTO "CharType" VALUES (101, '剑士', '可靠的近战步兵。', 'Unit101_Blue', 'Unit101_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 100, '100001', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (102, '弓箭手', '两名从远处射击的弓手。', 'Unit102_Blue', 'Unit102_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 100, '100002', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (103, '枪兵', '三名廉价的长枪兵。', 'Unit103_Blue', 'Unit103_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 110, '100001', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (104, '骑兵', '快速冲锋的骑手。', 'Unit104_Blue', 'Unit104_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 160, '100001', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (105, '盾卫', '生命很高的重甲卫兵。', 'Unit105_Blue', 'Unit105_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 80, '100001', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (106, '将军', '统领战场的将领。', 'Unit106_Blue', 'Unit106_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 100, '100001', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (107, '箭塔', '守护己方半场的箭塔。', 'Unit107_Blue', 'Unit107_Red', 3, 100, 2, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '0', 0, '100003', '0.1', '0.5', 'xx', 2, '1', '1');
INSERT INTO "CharType" VALUES (108, '投石车', '远程攻击建筑的器械。', 'Unit108_Blue', 'Unit108_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 70, '100002', '0.1', '0.5', 'xx', 3, '1', '1');
INSERT INTO "CharType" VALUES (110, '巨人', '只攻击建筑的高大战士。', 'Unit110_Blue', 'Unit110_Red', 1, 60, 0, 'xx', 100, 0, 'xx', 'xx', 2, 250, '3', '1', 0, 1, '720', 80, '100001', '0.1', '0.5', 'xx', 3, '1', '1');
INSERT INTO "CharType" VALUES (112, '骑士', '身披重甲的近战骑士。', 'Unit112_Blue', 'Unit112_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 100, '100001', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (113, '火枪手', '从远处射击的火枪手。', 'Unit113_Blue', 'Unit113_Red', 1, 40, 0, 'xx', 100, 0, 'xx', 'xx', 1, 150, '1', '1', 0, 1, '720', 100, '100002', '0.1', '0.5', 'xx', 1, '1', '1');
INSERT INTO "CharType" VALUES (10001, '左塔弓手', '站在左公主塔上的弓手。', 'TowerGuard_Blue', 'TowerGuard_Red', 0, 10, 0, 'xx', 100, 0, 'xx', 'xx', 0, 100, '1', '1', 0, 0, '720', 0, 'xx', '0.1', '0.5', 'xx', 0, '1', '1');
INSERT INTO "CharType" VALUES (10002, '右塔弓手', '站在右公主塔上的弓手。', 'TowerGuard_Blue', 'TowerGuard_Red', 0, 10, 0, 'xx', 100, 0, 'xx', 'xx', 0, 100, '1', '1', 0, 0, '720', 0, 'xx', '0.1', '0.5', 'xx', 0, '1', '1');
INSERT INTO "CharType" VALUES (10003, '国王塔', '己方主城，被摧毁即告负。', 'KingTower_Blue', 'KingTower_Red', 3, 200, 200, 'xx', 100, 0, 'xx', 'xx', 5, 400, '1000', '1', 0, 1, '360', 0, '100003', '0.1', '0.5', 'xx', 2, '1', '1');
INSERT INTO "CharType" VALUES (10004, '左公主塔', '守护左路的箭塔。', 'PrincessTower_Blue', 'PrincessTower_Red', 3, 150, 150, 'xx', 100, 0, 'xx', 'xx', 4, 300, '1000', '1', 0, 1, '360', 0, '100003', '0.1', '0.5', 'xx', 2, '1', '1');
INSERT INTO "CharType" VALUES (10005, '右公主塔', '守护右路的箭塔。', 'PrincessTower_Blue', 'PrincessTower_Red', 3, 150, 150, 'xx', 100, 0, 'xx', 'xx', 4, 300, '1000', '1', 0, 1, '360', 0, '100003', '0.1', '0.5', 'xx', 2, '1', '1');

CREATE TABLE "SkillLevelUp" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "SkillTypeID" INTEGER NOT NULL, "SkillLevel" INTEGER NOT NULL, "CanLevelUp" INTEGER NOT NULL /*bool 0/1*/, "LevelUpNeedLevel" INTEGER NOT NULL, "LevelUpCostItem" TEXT NOT NULL /*"x y z" ints*/, "SkillCD" INTEGER NOT NULL, "NormalDamageRate" TEXT NOT NULL /*Fix64 text*/, "SkillMaxCount" INTEGER NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigSkillLevelUp: 12 cols
INSERT INTO "SkillLevelUp" VALUES (1, '近战', '近战 1级', 100001, 1, 0, 1, '0 0 0', 1, '1', 1, 'xx');
INSERT INTO "SkillLevelUp" VALUES (2, '远射', '远射 1级', 100002, 1, 0, 1, '0 0 0', 1, '1', 1, 'xx');
INSERT INTO "SkillLevelUp" VALUES (3, '塔射', '塔射 1级', 100003, 1, 0, 1, '0 0 0', 1, '1', 1, 'xx');

CREATE TABLE "Formulation" ("ID" INTEGER PRIMARY KEY NOT NULL, "Description" TEXT NOT NULL, "Parameter" TEXT NOT NULL, "RoundType" INTEGER NOT NULL, "Min" INTEGER NOT NULL, "Max" INTEGER NOT NULL);  -- ConfigFormulation: 6 cols

CREATE TABLE "IllegalLang_Chinese" ("ID" INTEGER PRIMARY KEY NOT NULL, "Item" TEXT NOT NULL);  -- ConfigIllegalLang_Chinese: 2 cols
INSERT INTO "IllegalLang_Chinese" VALUES (1, '管理员');
INSERT INTO "IllegalLang_Chinese" VALUES (2, '客服');
INSERT INTO "IllegalLang_Chinese" VALUES (3, 'admin');
INSERT INTO "IllegalLang_Chinese" VALUES (4, 'moderator');

CREATE TABLE "IllegalLang_Vietnam" ("ID" INTEGER PRIMARY KEY NOT NULL, "Vietnam" TEXT NOT NULL);  -- ConfigIllegalLang_Vietnam: 2 cols
INSERT INTO "IllegalLang_Vietnam" VALUES (1, 'quantri');

CREATE TABLE "SkillGfxList" ("ID" INTEGER PRIMARY KEY NOT NULL, "GfxResName" TEXT NOT NULL, "Descript" TEXT NOT NULL, "Time" TEXT NOT NULL /*Fix64 text*/, "Bind" INTEGER NOT NULL /*bool 0/1*/, "GfxBindNodeName" TEXT NOT NULL, "Postion" TEXT NOT NULL /*"x y z" ints*/, "Rotation" TEXT NOT NULL /*"x y z" ints*/, "Scale" TEXT NOT NULL /*Fix64 text*/);  -- ConfigSkillGfxList: 9 cols

CREATE TABLE "SkillAudioConfig" ("ID" INTEGER PRIMARY KEY NOT NULL, "Audio1" TEXT NOT NULL, "Audio2" TEXT NOT NULL, "Audio3" TEXT NOT NULL, "Volume" TEXT NOT NULL /*Fix64 text*/, "Delay" TEXT NOT NULL /*Fix64 text*/);  -- ConfigSkillAudioConfig: 6 cols

CREATE TABLE "CharAttribute" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Type" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "MaxHP" INTEGER NOT NULL, "NormalDamage" INTEGER NOT NULL, "SummonLevel" INTEGER NOT NULL);  -- ConfigCharAttribute: 7 cols
INSERT INTO "CharAttribute" VALUES (1011, 'Swordsman 1', 101, 1, 600, 80, 0);
INSERT INTO "CharAttribute" VALUES (1012, 'Swordsman 2', 101, 2, 660, 88, 0);
INSERT INTO "CharAttribute" VALUES (1013, 'Swordsman 3', 101, 3, 720, 96, 0);
INSERT INTO "CharAttribute" VALUES (1021, 'Archers 1', 102, 1, 250, 50, 0);
INSERT INTO "CharAttribute" VALUES (1022, 'Archers 2', 102, 2, 275, 55, 0);
INSERT INTO "CharAttribute" VALUES (1023, 'Archers 3', 102, 3, 300, 60, 0);
INSERT INTO "CharAttribute" VALUES (1031, 'Spearmen 1', 103, 1, 200, 40, 0);
INSERT INTO "CharAttribute" VALUES (1032, 'Spearmen 2', 103, 2, 220, 44, 0);
INSERT INTO "CharAttribute" VALUES (1033, 'Spearmen 3', 103, 3, 240, 48, 0);
INSERT INTO "CharAttribute" VALUES (1041, 'Cavalry 1', 104, 1, 800, 120, 0);
INSERT INTO "CharAttribute" VALUES (1042, 'Cavalry 2', 104, 2, 880, 132, 0);
INSERT INTO "CharAttribute" VALUES (1043, 'Cavalry 3', 104, 3, 960, 144, 0);
INSERT INTO "CharAttribute" VALUES (1051, 'Shield Guard 1', 105, 1, 1200, 60, 0);
INSERT INTO "CharAttribute" VALUES (1052, 'Shield Guard 2', 105, 2, 1320, 66, 0);
INSERT INTO "CharAttribute" VALUES (1053, 'Shield Guard 3', 105, 3, 1440, 72, 0);
INSERT INTO "CharAttribute" VALUES (1061, 'General 1', 106, 1, 900, 110, 0);
INSERT INTO "CharAttribute" VALUES (1062, 'General 2', 106, 2, 990, 121, 0);
INSERT INTO "CharAttribute" VALUES (1063, 'General 3', 106, 3, 1080, 132, 0);
INSERT INTO "CharAttribute" VALUES (1071, 'Arrow Tower 1', 107, 1, 700, 70, 0);
INSERT INTO "CharAttribute" VALUES (1072, 'Arrow Tower 2', 107, 2, 770, 77, 0);
INSERT INTO "CharAttribute" VALUES (1073, 'Arrow Tower 3', 107, 3, 840, 84, 0);
INSERT INTO "CharAttribute" VALUES (1081, 'Catapult 1', 108, 1, 500, 150, 0);
INSERT INTO "CharAttribute" VALUES (1082, 'Catapult 2', 108, 2, 550, 165, 0);
INSERT INTO "CharAttribute" VALUES (1083, 'Catapult 3', 108, 3, 600, 180, 0);
INSERT INTO "CharAttribute" VALUES (1101, 'Giant 1', 110, 1, 2000, 120, 0);
INSERT INTO "CharAttribute" VALUES (1102, 'Giant 2', 110, 2, 2200, 132, 0);
INSERT INTO "CharAttribute" VALUES (1121, 'Knight 1', 112, 1, 900, 100, 0);
INSERT INTO "CharAttribute" VALUES (1122, 'Knight 2', 112, 2, 990, 110, 0);
INSERT INTO "CharAttribute" VALUES (1131, 'Musketeer 1', 113, 1, 400, 90, 0);
INSERT INTO "CharAttribute" VALUES (1132, 'Musketeer 2', 113, 2, 440, 99, 0);
INSERT INTO "CharAttribute" VALUES (100001, 'King 1 (player level-up panel)', 10000, 1, 2400, 60, 0);
INSERT INTO "CharAttribute" VALUES (100002, 'King 2 (player level-up panel)', 10000, 2, 2640, 66, 0);
INSERT INTO "CharAttribute" VALUES (100003, 'King 3 (player level-up panel)', 10000, 3, 2880, 72, 0);
INSERT INTO "CharAttribute" VALUES (100004, 'King 4 (player level-up panel)', 10000, 4, 3120, 78, 0);
INSERT INTO "CharAttribute" VALUES (100011, 'Tower Guard 1', 10001, 1, 100, 0, 0);
INSERT INTO "CharAttribute" VALUES (100012, 'Tower Guard 2', 10001, 2, 110, 0, 0);
INSERT INTO "CharAttribute" VALUES (100013, 'Tower Guard 3', 10001, 3, 120, 0, 0);
INSERT INTO "CharAttribute" VALUES (100021, 'Tower Guard 1', 10002, 1, 100, 0, 0);
INSERT INTO "CharAttribute" VALUES (100022, 'Tower Guard 2', 10002, 2, 110, 0, 0);
INSERT INTO "CharAttribute" VALUES (100023, 'Tower Guard 3', 10002, 3, 120, 0, 0);
INSERT INTO "CharAttribute" VALUES (100031, 'King Tower 1', 10003, 1, 2400, 60, 0);
INSERT INTO "CharAttribute" VALUES (100032, 'King Tower 2', 10003, 2, 2640, 66, 0);
INSERT INTO "CharAttribute" VALUES (100033, 'King Tower 3', 10003, 3, 2880, 72, 0);
INSERT INTO "CharAttribute" VALUES (100041, 'Princess Tower 1', 10004, 1, 1400, 50, 0);
INSERT INTO "CharAttribute" VALUES (100042, 'Princess Tower 2', 10004, 2, 1540, 55, 0);
INSERT INTO "CharAttribute" VALUES (100043, 'Princess Tower 3', 10004, 3, 1680, 60, 0);
INSERT INTO "CharAttribute" VALUES (100051, 'Princess Tower 1', 10005, 1, 1400, 50, 0);
INSERT INTO "CharAttribute" VALUES (100052, 'Princess Tower 2', 10005, 2, 1540, 55, 0);
INSERT INTO "CharAttribute" VALUES (100053, 'Princess Tower 3', 10005, 3, 1680, 60, 0);

CREATE TABLE "PlayerLevelUp" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "CanLevelUp" INTEGER NOT NULL /*bool 0/1*/, "LevelUpNeedEXP" INTEGER NOT NULL, "DefendLevel" INTEGER NOT NULL, "EmperorAttackRange" REAL NOT NULL, "EmperorAttackRate" REAL NOT NULL, "PrincessAttackRange" REAL NOT NULL, "PrincessAttackRate" REAL NOT NULL);  -- ConfigPlayerLevelUp: 9 cols
INSERT INTO "PlayerLevelUp" VALUES (1, 'Level 1', 1, 20, 1, 7.0, 1.0, 7.5, 0.8);
INSERT INTO "PlayerLevelUp" VALUES (2, 'Level 2', 1, 70, 2, 7.0, 1.0, 7.5, 0.8);
INSERT INTO "PlayerLevelUp" VALUES (3, 'Level 3', 1, 170, 3, 7.0, 1.0, 7.5, 0.8);

CREATE TABLE "CardType" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "Icon" TEXT NOT NULL, "IconInfo" TEXT NOT NULL, "Type" INTEGER NOT NULL, "Show" INTEGER NOT NULL /*bool 0/1*/, "ShowType" INTEGER NOT NULL, "Cost" INTEGER NOT NULL, "DeploySize" INTEGER NOT NULL, "DeployTime" TEXT NOT NULL /*Fix64 text*/, "DeployHeight" TEXT NOT NULL /*Fix64 text*/, "Rarity" INTEGER NOT NULL, "DeployPic" TEXT NOT NULL, "DeployHeight_" INTEGER NOT NULL, "DeployGfx" TEXT NOT NULL, "UseFunc" INTEGER NOT NULL);  -- ConfigCardType: 17 cols
INSERT INTO "CardType" VALUES (101, '剑士', '可靠的近战步兵。', 'card_101', 'cardinfo_101', 2, 1, 101, 3, 100, '1', '0', 1, 'xx', 0, 'xx', 101);
INSERT INTO "CardType" VALUES (102, '弓箭手', '两名从远处射击的弓手。', 'card_102', 'cardinfo_102', 2, 1, 102, 3, 100, '1', '0', 1, 'xx', 0, 'xx', 102);
INSERT INTO "CardType" VALUES (103, '枪兵', '三名廉价的长枪兵。', 'card_103', 'cardinfo_103', 2, 1, 103, 2, 100, '1', '0', 1, 'xx', 0, 'xx', 103);
INSERT INTO "CardType" VALUES (104, '骑兵', '快速冲锋的骑手。', 'card_104', 'cardinfo_104', 2, 1, 104, 4, 100, '1', '0', 2, 'xx', 0, 'xx', 104);
INSERT INTO "CardType" VALUES (105, '盾卫', '生命很高的重甲卫兵。', 'card_105', 'cardinfo_105', 2, 1, 105, 5, 100, '1', '0', 2, 'xx', 0, 'xx', 105);
INSERT INTO "CardType" VALUES (106, '将军', '统领战场的将领。', 'card_106', 'cardinfo_106', 1, 1, 106, 4, 100, '1', '0', 2, 'xx', 0, 'xx', 106);
INSERT INTO "CardType" VALUES (107, '箭塔', '守护己方半场的箭塔。', 'card_107', 'cardinfo_107', 4, 1, 107, 3, 100, '1', '0', 1, 'xx', 0, 'xx', 107);
INSERT INTO "CardType" VALUES (108, '投石车', '远程攻击建筑的器械。', 'card_108', 'cardinfo_108', 2, 1, 108, 5, 100, '1', '0', 2, 'xx', 0, 'xx', 108);
INSERT INTO "CardType" VALUES (110, '巨人', '只攻击建筑的高大战士。', 'card_110', 'cardinfo_110', 1, 1, 110, 5, 100, '1', '0', 2, 'xx', 0, 'xx', 110);
INSERT INTO "CardType" VALUES (112, '骑士', '身披重甲的近战骑士。', 'card_112', 'cardinfo_112', 1, 1, 112, 3, 100, '1', '0', 1, 'xx', 0, 'xx', 112);
INSERT INTO "CardType" VALUES (113, '火枪手', '从远处射击的火枪手。', 'card_113', 'cardinfo_113', 1, 1, 113, 4, 100, '1', '0', 2, 'xx', 0, 'xx', 113);

CREATE TABLE "CardInfo" ("ID" INTEGER PRIMARY KEY NOT NULL, "InfoColType1" INTEGER NOT NULL, "Value1" TEXT NOT NULL, "InfoColType2" INTEGER NOT NULL, "Value2" TEXT NOT NULL, "InfoColType3" INTEGER NOT NULL, "Value3" TEXT NOT NULL, "InfoColType4" INTEGER NOT NULL, "Value4" TEXT NOT NULL, "InfoColType5" INTEGER NOT NULL, "Value5" TEXT NOT NULL, "InfoColType6" INTEGER NOT NULL, "Value6" TEXT NOT NULL, "InfoColType7" INTEGER NOT NULL, "Value7" TEXT NOT NULL, "InfoColType8" INTEGER NOT NULL, "Value8" TEXT NOT NULL, "InfoColType9" INTEGER NOT NULL, "Value9" TEXT NOT NULL, "InfoColType10" INTEGER NOT NULL, "Value10" TEXT NOT NULL);  -- ConfigCardInfo: 21 cols
INSERT INTO "CardInfo" VALUES (101, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (102, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (103, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (104, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (105, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (106, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (107, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (108, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (110, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (112, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');
INSERT INTO "CardInfo" VALUES (113, 13, '1', 14, '1', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0', 0, '0');

CREATE TABLE "CardLevelUp" ("ID" INTEGER PRIMARY KEY NOT NULL, "Rarity" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "CanLevelUp" INTEGER NOT NULL /*bool 0/1*/, "LevelUpCostFragment" INTEGER NOT NULL, "LevelUpCostGold" INTEGER NOT NULL, "Exp" INTEGER NOT NULL);  -- ConfigCardLevelUp: 7 cols
INSERT INTO "CardLevelUp" VALUES (101, 1, 1, 1, 2, 20, 10);
INSERT INTO "CardLevelUp" VALUES (102, 1, 2, 1, 4, 50, 10);
INSERT INTO "CardLevelUp" VALUES (103, 1, 3, 1, 10, 150, 25);
INSERT INTO "CardLevelUp" VALUES (104, 1, 4, 0, 20, 400, 0);
INSERT INTO "CardLevelUp" VALUES (201, 2, 1, 1, 2, 50, 15);
INSERT INTO "CardLevelUp" VALUES (202, 2, 2, 1, 4, 150, 20);
INSERT INTO "CardLevelUp" VALUES (203, 2, 3, 0, 10, 400, 0);

CREATE TABLE "CharFunc" ("ID" INTEGER PRIMARY KEY NOT NULL, "TargetType" INTEGER NOT NULL, "TargetCount" INTEGER NOT NULL, "PointList" TEXT NOT NULL);  -- ConfigCharFunc: 4 cols
INSERT INTO "CharFunc" VALUES (101, 101, 1, 'xx');
INSERT INTO "CharFunc" VALUES (102, 102, 2, '-60 0 0|60 0 0');
INSERT INTO "CharFunc" VALUES (103, 103, 3, '0 0 60|-60 0 -40|60 0 -40');
INSERT INTO "CharFunc" VALUES (104, 104, 1, 'xx');
INSERT INTO "CharFunc" VALUES (105, 105, 1, 'xx');
INSERT INTO "CharFunc" VALUES (106, 106, 1, 'xx');
INSERT INTO "CharFunc" VALUES (107, 107, 1, 'xx');
INSERT INTO "CharFunc" VALUES (108, 108, 1, 'xx');
INSERT INTO "CharFunc" VALUES (110, 110, 1, 'xx');
INSERT INTO "CharFunc" VALUES (112, 112, 1, 'xx');
INSERT INTO "CharFunc" VALUES (113, 113, 1, 'xx');

CREATE TABLE "TipList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Type" INTEGER NOT NULL, "SubType" INTEGER NOT NULL, "Content" TEXT NOT NULL);  -- ConfigTipList: 4 cols
INSERT INTO "TipList" VALUES (1, 0, 0, '升级卡牌可以提高它的生命和伤害。');
INSERT INTO "TipList" VALUES (2, 0, 0, '粮草会随时间慢慢恢复，合理安排出兵顺序。');
INSERT INTO "TipList" VALUES (3, 0, 0, '摧毁对方的主城即可立刻获胜。');

CREATE TABLE "SpellFunc" ("ID" INTEGER PRIMARY KEY NOT NULL, "Unnamed1" TEXT NOT NULL, "Descript" TEXT NOT NULL, "SpellGfx" TEXT NOT NULL, "SpellFuncPara" TEXT NOT NULL);  -- ConfigSpellFunc: 5 cols

CREATE TABLE "BulletList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ProtoType" TEXT NOT NULL, "MoveGfxResName" TEXT NOT NULL, "MoveAudioName" TEXT NOT NULL, "ExplosiveGfxResName" TEXT NOT NULL, "MovePathControl" TEXT NOT NULL, "MoveCollision" TEXT NOT NULL, "ExplosiveCollision" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigBulletList: 10 cols
INSERT INTO "BulletList" VALUES (1, '箭矢', 'StraightMove', 'ArrowMove', 'xx', 'xx', '0|0', 'Circle=1|30|0|0|0|400', 'xx', '1:Filter=1;Count=1;Effect=SkillDamage|100');

CREATE TABLE "TriggerList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ProtoType" TEXT NOT NULL, "CreateGfx" TEXT NOT NULL, "TipGfx" TEXT NOT NULL, "LiveGfx" TEXT NOT NULL, "DestroyGfx" TEXT NOT NULL, "FilterFuncID" INTEGER NOT NULL, "TriggerTipTime" TEXT NOT NULL /*Fix64 text*/, "TriggerLiveGfxTime" TEXT NOT NULL /*Fix64 text*/, "TriggerLifeTime" TEXT NOT NULL /*Fix64 text*/, "TriggerDestroyGfxTime" TEXT NOT NULL /*Fix64 text*/, "TriggerCount" INTEGER NOT NULL, "TriggerStepTime" TEXT NOT NULL /*Fix64 text*/, "Once" INTEGER NOT NULL, "TriggerCollision" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigTriggerList: 17 cols

CREATE TABLE "SpellAttribute" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Type" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "SpellTime" TEXT NOT NULL /*Fix64 text*/, "EffectLevel" INTEGER NOT NULL, "SpellDamage" INTEGER NOT NULL, "SpellTowerDamage" INTEGER NOT NULL);  -- ConfigSpellAttribute: 8 cols

CREATE TABLE "LogicEventList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Description" TEXT NOT NULL, "CharType" INTEGER NOT NULL, "EventType" INTEGER NOT NULL, "EventPara" TEXT NOT NULL, "HitCollision" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigLogicEventList: 7 cols

CREATE TABLE "ChestDetail" ("ID" INTEGER PRIMARY KEY NOT NULL, "ChestType" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "OpenTime" INTEGER NOT NULL, "BuyPrice" TEXT NOT NULL /*"x y z" ints*/, "AccPrice" TEXT NOT NULL /*"x y z" ints*/, "MinCopper" INTEGER NOT NULL, "MaxCopper" INTEGER NOT NULL, "Diamond" TEXT NOT NULL, "DiamondRate" TEXT NOT NULL, "CardCount" INTEGER NOT NULL, "CardTypeCount" INTEGER NOT NULL, "MaxRare" INTEGER NOT NULL, "MaxEpic" INTEGER NOT NULL, "RareRate" INTEGER NOT NULL, "EpicRate" INTEGER NOT NULL, "BonusCard" INTEGER NOT NULL);  -- ConfigChestDetail: 17 cols
INSERT INTO "ChestDetail" VALUES (101, 1, 1, 3600, '1 2 20', '1 2 20', 20, 40, '0', '0', 6, 2, 1, 0, 30, 0, 0);
INSERT INTO "ChestDetail" VALUES (102, 1, 2, 3600, '1 2 30', '1 2 30', 40, 60, '0', '0', 8, 2, 1, 0, 30, 0, 0);
INSERT INTO "ChestDetail" VALUES (901, 9, 1, 10800, '1 2 30', '1 2 30', 60, 90, '0', '0', 10, 3, 1, 0, 50, 0, 0);
INSERT INTO "ChestDetail" VALUES (1001, 10, 1, 28800, '1 2 60', '1 2 60', 120, 180, '0', '0', 20, 3, 2, 0, 80, 0, 0);
INSERT INTO "ChestDetail" VALUES (1101, 11, 1, 43200, '1 2 120', '1 2 120', 300, 400, '0', '0', 40, 4, 2, 0, 100, 0, 0);

CREATE TABLE "ChestInfo" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Rarity" INTEGER NOT NULL, "Icon" TEXT NOT NULL, "Desc" TEXT NOT NULL);  -- ConfigChestInfo: 5 cols
INSERT INTO "ChestInfo" VALUES (1, '木宝箱', 1, 'chest_1', '战斗胜利获得的宝箱。');
INSERT INTO "ChestInfo" VALUES (9, '银宝箱', 1, 'chest_9', '商店出售的宝箱。');
INSERT INTO "ChestInfo" VALUES (10, '金宝箱', 2, 'chest_10', '商店出售的宝箱。');
INSERT INTO "ChestInfo" VALUES (11, '巨型宝箱', 3, 'chest_11', '商店出售的宝箱。');

CREATE TABLE "BuffList" ("ID" INTEGER PRIMARY KEY NOT NULL, "ProtoType" TEXT NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "AttributeFunc" TEXT NOT NULL, "AudioName" TEXT NOT NULL, "GfxResName" TEXT NOT NULL, "GfxBindNodeName" TEXT NOT NULL, "RimParameter" TEXT NOT NULL, "FlashParameter" TEXT NOT NULL, "OvelappedCount" INTEGER NOT NULL, "OverlapResetLifeTime" INTEGER NOT NULL /*bool 0/1*/, "StateConstParameter1" TEXT NOT NULL, "StateConstParameter2" TEXT NOT NULL, "StateConstParameter3" TEXT NOT NULL, "StateConstParameter4" TEXT NOT NULL, "StateConstParameter5" TEXT NOT NULL, "StateConstParameter6" TEXT NOT NULL, "StateConstParameter7" TEXT NOT NULL);  -- ConfigBuffList: 19 cols

CREATE TABLE "ArenaList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "NickName" TEXT NOT NULL, "Icon" TEXT NOT NULL, "SceneResID" INTEGER NOT NULL, "StartHonor" INTEGER NOT NULL, "DropHonor" INTEGER NOT NULL, "OpenCard" TEXT NOT NULL);  -- ConfigArenaList: 8 cols
INSERT INTO "ArenaList" VALUES (1, '一阶战场', '青铜竞技场', 'UI_arena_1', 101, 0, 0, '101|102|103|104|105|106|107|108');
INSERT INTO "ArenaList" VALUES (2, '二阶战场', '白银竞技场', 'UI_arena_2', 101, 400, 300, 'xx');

CREATE TABLE "ShopCard" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Rarity" INTEGER NOT NULL, "InitPrice" INTEGER NOT NULL, "Multiple" INTEGER NOT NULL, "Count" INTEGER NOT NULL);  -- ConfigShopCard: 6 cols
INSERT INTO "ShopCard" VALUES (1, '普通卡牌', 1, 20, 20, 10);
INSERT INTO "ShopCard" VALUES (2, '稀有卡牌', 2, 200, 200, 5);

CREATE TABLE "ShopDiamond" ("ID" INTEGER PRIMARY KEY NOT NULL, "ChannelID" INTEGER NOT NULL, "Index" INTEGER NOT NULL, "ChannelName" TEXT NOT NULL, "ProductID" TEXT NOT NULL, "Icon" TEXT NOT NULL, "Title" TEXT NOT NULL, "Price" TEXT NOT NULL, "BuyPrice" INTEGER NOT NULL, "Recharge" INTEGER NOT NULL);  -- ConfigShopDiamond: 10 cols
INSERT INTO "ShopDiamond" VALUES (5, 0, 1, 'Shop', 'diamond_60', 'diamond_1', '一把元宝', 'IDR 15000', 15000, 60);
INSERT INTO "ShopDiamond" VALUES (6, 0, 2, 'Shop', 'diamond_300', 'diamond_2', '一袋元宝', 'IDR 70000', 70000, 300);
INSERT INTO "ShopDiamond" VALUES (1, 1, 1, 'Google', 'diamond_60', 'diamond_1', '一把元宝', 'IDR 15000', 15000, 60);
INSERT INTO "ShopDiamond" VALUES (2, 1, 2, 'Google', 'diamond_300', 'diamond_2', '一袋元宝', 'IDR 70000', 70000, 300);
INSERT INTO "ShopDiamond" VALUES (3, 2, 1, 'Beldara', 'ind_diamond_60', 'diamond_1', '一把元宝', 'IDR 15000', 15000, 60);
INSERT INTO "ShopDiamond" VALUES (4, 2, 2, 'Beldara', 'ind_diamond_300', 'diamond_2', '一袋元宝', 'IDR 70000', 70000, 300);

CREATE TABLE "ShopGold" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Icon" TEXT NOT NULL, "Price" INTEGER NOT NULL, "Cropper" INTEGER NOT NULL);  -- ConfigShopGold: 5 cols
INSERT INTO "ShopGold" VALUES (1, '一袋铜板', 'gold_1', 10, 1000);
INSERT INTO "ShopGold" VALUES (2, '一箱铜板', 'gold_2', 50, 5500);
INSERT INTO "ShopGold" VALUES (3, '一车铜板', 'gold_3', 100, 12000);

CREATE TABLE "TrainingList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ArenaResID" INTEGER NOT NULL, "Type" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "OpenCard" TEXT NOT NULL, "CardLevel" TEXT NOT NULL, "ChestType" INTEGER NOT NULL, "ChestLevel" INTEGER NOT NULL);  -- ConfigTrainingList: 9 cols
INSERT INTO "TrainingList" VALUES (1, '训练营', 1, 1, 1, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 0, 0);
INSERT INTO "TrainingList" VALUES (2, '训练营', 1, 1, 2, '101|102|103|104|105|106|107|108', '2|2|2|2|2|2|2|2', 0, 0);
INSERT INTO "TrainingList" VALUES (3, '训练营', 1, 1, 3, '101|102|103|104|105|106|107|108', '3|3|3|3|3|3|3|3', 0, 0);
INSERT INTO "TrainingList" VALUES (11, '新兵训练一', 1, 0, 0, '101|103|105|106|110|112', '1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (12, '新兵训练二', 1, 0, 1, '101|102|103|104|110|112', '1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (13, '新兵训练三', 1, 0, 2, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (14, '新兵训练四', 1, 0, 3, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (15, '新兵训练五', 1, 0, 4, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (16, '新兵训练六', 1, 0, 5, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (17, '新兵训练七', 1, 0, 6, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 1, 1);

CREATE TABLE "TalkList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Type" INTEGER NOT NULL, "FaceResName" TEXT NOT NULL, "Word" TEXT NOT NULL, "AudioResName" TEXT NOT NULL);  -- ConfigTalkList: 5 cols
INSERT INTO "TalkList" VALUES (1, 0, 'face_smile', '', 'chat_smile');
INSERT INTO "TalkList" VALUES (2, 1, '', '打得好！', 'chat_word');

CREATE TABLE "TaskList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "TaskType" INTEGER NOT NULL, "SubTaskType" INTEGER NOT NULL, "TaskDescript" TEXT NOT NULL, "TaskIcon" TEXT NOT NULL, "TaskStartCondition" TEXT NOT NULL, "TaskFinishCondition" TEXT NOT NULL /*"x y z" ints*/, "ConditionCount" INTEGER NOT NULL, "Reward" TEXT NOT NULL /*"x y z" ints*/);  -- ConfigTaskList: 10 cols
INSERT INTO "TaskList" VALUES (1101, 'Win 3 battles', 1, 1, 'Win 3 battles in the arena', 'UI_任务_胜利', '', '1 0 0', 3, '2 1 200');
INSERT INTO "TaskList" VALUES (1102, 'Reach level 3', 1, 2, 'Raise your king to level 3', 'UI_任务_等级', '', '2 0 0', 3, '2 2 10');
INSERT INTO "TaskList" VALUES (1103, 'Collect 8 cards', 1, 6, 'Own 8 different cards', 'UI_任务_卡牌', '', '4 0 0', 8, '1 1 1');
INSERT INTO "TaskList" VALUES (1104, 'Reach 500 honor', 1, 5, 'Earn 500 honor', 'UI_任务_荣誉', '', '3 0 0', 500, '2 1 500');

CREATE TABLE "TournamentList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Type" INTEGER NOT NULL, "NormalLimit" INTEGER NOT NULL, "RareLimit" INTEGER NOT NULL, "EpicLimit" INTEGER NOT NULL, "LegendLimit" INTEGER NOT NULL, "Cost" INTEGER NOT NULL, "PlayerCount" INTEGER NOT NULL, "Award" TEXT NOT NULL);  -- ConfigTournamentList: 9 cols
INSERT INTO "TournamentList" VALUES (1, 0, 3, 2, 1, 1, 10, 8, '60|30|15|5');
INSERT INTO "TournamentList" VALUES (2, 1, 6, 4, 2, 1, 50, 8, '300|150|75|25');
INSERT INTO "TournamentList" VALUES (3, 2, 9, 7, 4, 2, 100, 8, '600|300|150|50');

CREATE TABLE "ClanFlagList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Icon" TEXT NOT NULL);  -- ConfigClanFlagList: 2 cols
INSERT INTO "ClanFlagList" VALUES (1, 'UI_图标_盟徽_1');
INSERT INTO "ClanFlagList" VALUES (2, 'UI_图标_盟徽_2');
INSERT INTO "ClanFlagList" VALUES (3, 'UI_图标_盟徽_3');
INSERT INTO "ClanFlagList" VALUES (4, 'UI_图标_盟徽_4');
INSERT INTO "ClanFlagList" VALUES (5, 'UI_图标_盟徽_5');
INSERT INTO "ClanFlagList" VALUES (6, 'UI_图标_盟徽_6');

CREATE TABLE "ClanLocationList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Location" TEXT NOT NULL);  -- ConfigClanLocationList: 2 cols
INSERT INTO "ClanLocationList" VALUES (1, '亚洲');
INSERT INTO "ClanLocationList" VALUES (2, '欧洲');
INSERT INTO "ClanLocationList" VALUES (3, '北美洲');
INSERT INTO "ClanLocationList" VALUES (4, '南美洲');
INSERT INTO "ClanLocationList" VALUES (5, '非洲');
INSERT INTO "ClanLocationList" VALUES (6, '大洋洲');
INSERT INTO "ClanLocationList" VALUES (999999, '任何地区');

CREATE TABLE "TriggerLevelUp" ("ID" INTEGER PRIMARY KEY NOT NULL, "TriggerID" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "CreateGfx" TEXT NOT NULL, "TriggerLifeTime" TEXT NOT NULL /*Fix64 text*/, "TriggerDestroyGfxTime" TEXT NOT NULL /*Fix64 text*/, "TriggerCount" INTEGER NOT NULL, "TriggerStepTime" TEXT NOT NULL /*Fix64 text*/, "Once" INTEGER NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigTriggerLevelUp: 10 cols

CREATE TABLE "CardContribute" ("ID" INTEGER PRIMARY KEY NOT NULL, "NormalContribute" INTEGER NOT NULL, "RareContribute" INTEGER NOT NULL, "NormalRequest" INTEGER NOT NULL, "RareRequest" INTEGER NOT NULL, "NormalGold" INTEGER NOT NULL, "NormalExp" INTEGER NOT NULL, "RareGold" INTEGER NOT NULL, "RareExp" INTEGER NOT NULL, "ContributeMax" INTEGER NOT NULL);  -- ConfigCardContribute: 10 cols
INSERT INTO "CardContribute" VALUES (1, 4, 1, 10, 1, 5, 1, 50, 10, 60);
INSERT INTO "CardContribute" VALUES (2, 4, 1, 20, 2, 10, 2, 100, 20, 80);

CREATE TABLE "SignRewardList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Period" INTEGER NOT NULL, "Reward" TEXT NOT NULL /*"x y z" ints*/, "Count" INTEGER NOT NULL, "AccReward" TEXT NOT NULL /*"x y z" ints*/);  -- ConfigSignRewardList: 5 cols
INSERT INTO "SignRewardList" VALUES (1, 1, '1 1 50', 1, '0 0 0');
INSERT INTO "SignRewardList" VALUES (2, 1, '1 1 100', 2, '0 0 0');
INSERT INTO "SignRewardList" VALUES (3, 1, '1 1 150', 3, '1 2 5');
INSERT INTO "SignRewardList" VALUES (4, 1, '1 1 200', 4, '0 0 0');
INSERT INTO "SignRewardList" VALUES (5, 1, '1 1 250', 5, '0 0 0');
INSERT INTO "SignRewardList" VALUES (6, 1, '1 1 300', 6, '0 0 0');
INSERT INTO "SignRewardList" VALUES (7, 1, '1 2 10', 7, '3 1 1');
INSERT INTO "SignRewardList" VALUES (8, 1, '1 1 400', 8, '0 0 0');
INSERT INTO "SignRewardList" VALUES (9, 1, '1 1 450', 9, '0 0 0');
INSERT INTO "SignRewardList" VALUES (10, 1, '1 1 500', 10, '0 0 0');
INSERT INTO "SignRewardList" VALUES (11, 1, '1 1 550', 11, '0 0 0');
INSERT INTO "SignRewardList" VALUES (12, 1, '1 1 600', 12, '0 0 0');
INSERT INTO "SignRewardList" VALUES (13, 1, '1 1 650', 13, '0 0 0');
INSERT INTO "SignRewardList" VALUES (14, 1, '1 2 10', 14, '1 2 20');
INSERT INTO "SignRewardList" VALUES (15, 1, '1 1 750', 15, '0 0 0');
INSERT INTO "SignRewardList" VALUES (16, 1, '1 1 800', 16, '0 0 0');
INSERT INTO "SignRewardList" VALUES (17, 1, '1 1 850', 17, '0 0 0');
INSERT INTO "SignRewardList" VALUES (18, 1, '1 1 900', 18, '0 0 0');
INSERT INTO "SignRewardList" VALUES (19, 1, '1 1 950', 19, '0 0 0');
INSERT INTO "SignRewardList" VALUES (20, 1, '1 1 1000', 20, '0 0 0');
INSERT INTO "SignRewardList" VALUES (21, 1, '1 2 10', 21, '1 1 2000');
INSERT INTO "SignRewardList" VALUES (22, 1, '1 1 1100', 22, '0 0 0');
INSERT INTO "SignRewardList" VALUES (23, 1, '1 1 1150', 23, '0 0 0');
INSERT INTO "SignRewardList" VALUES (24, 1, '1 1 1200', 24, '0 0 0');
INSERT INTO "SignRewardList" VALUES (25, 1, '1 1 1250', 25, '0 0 0');
INSERT INTO "SignRewardList" VALUES (26, 1, '1 1 1300', 26, '0 0 0');
INSERT INTO "SignRewardList" VALUES (27, 1, '1 1 1350', 27, '0 0 0');
INSERT INTO "SignRewardList" VALUES (28, 1, '1 2 10', 28, '1 2 50');
INSERT INTO "SignRewardList" VALUES (29, 1, '1 1 1450', 29, '0 0 0');
INSERT INTO "SignRewardList" VALUES (30, 1, '1 1 1500', 30, '0 0 0');

CREATE TABLE "Bot" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "BaseHonor" INTEGER NOT NULL, "LowHonor" INTEGER NOT NULL, "HighHonor" INTEGER NOT NULL, "OpenCard" TEXT NOT NULL, "CardLevel" TEXT NOT NULL, "Exp" INTEGER NOT NULL);  -- ConfigBot: 8 cols
INSERT INTO "Bot" VALUES (1, 'RoboAyu', 200, 100, 500, '101|102|103|104|105|106|107|108', '2|2|2|2|1|1|1|1', 10);
INSERT INTO "Bot" VALUES (2, 'RoboBayu', 250, 150, 550, '101|102|103|104|106|107|108|110|112|113', '1|2|1|2|1|1|2|1|1|1', 20);
INSERT INTO "Bot" VALUES (3, 'RoboCahya', 150, 50, 450, '101|102|103|104|105|106|107|108', '2|2|2|2|1|1|1|1', 30);
INSERT INTO "Bot" VALUES (4, 'RoboDian', 200, 100, 500, '101|102|103|104|106|107|108|110|112|113', '1|2|1|2|1|1|2|1|1|1', 40);
INSERT INTO "Bot" VALUES (5, 'RoboEka', 250, 150, 550, '101|102|103|104|105|106|107|108', '2|2|2|2|1|1|1|1', 50);
INSERT INTO "Bot" VALUES (6, 'RoboFajar', 150, 50, 450, '101|102|103|104|106|107|108|110|112|113', '1|2|1|2|1|1|2|1|1|1', 60);
INSERT INTO "Bot" VALUES (7, 'RoboGita', 200, 100, 500, '101|102|103|104|105|106|107|108', '2|2|2|2|1|1|1|1', 70);
INSERT INTO "Bot" VALUES (8, 'RoboHadi', 250, 150, 550, '101|102|103|104|106|107|108|110|112|113', '1|2|1|2|1|1|2|1|1|1', 80);
INSERT INTO "Bot" VALUES (9, 'RoboIndah', 150, 50, 450, '101|102|103|104|105|106|107|108', '2|2|2|2|1|1|1|1', 90);
INSERT INTO "Bot" VALUES (10, 'RoboJaya', 200, 100, 500, '101|102|103|104|106|107|108|110|112|113', '1|2|1|2|1|1|2|1|1|1', 100);

CREATE TABLE "BuyEnergyInfo" ("ID" INTEGER PRIMARY KEY NOT NULL, "BuyEnergyCount" INTEGER NOT NULL, "CostDiamond" INTEGER NOT NULL);  -- ConfigBuyEnergyInfo: 3 cols
INSERT INTO "BuyEnergyInfo" VALUES (1, 10, 10);
INSERT INTO "BuyEnergyInfo" VALUES (2, 10, 20);
INSERT INTO "BuyEnergyInfo" VALUES (3, 10, 40);

COMMIT;
