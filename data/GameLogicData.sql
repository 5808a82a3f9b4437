-- Config database shipped with the game: GameLogicData.db3 is built from this file.
-- The 42 tables ToolKitBaseDBManager loads, in load order. Columns are read by POSITION
-- (SELECT *, GetInt32(0), GetString(1), ...), so only column order, count and storage type matter.
-- INTEGER for GetInt32/GetBoolean (0/1), TEXT for GetString, Fix64 text ("1.5") and "x y z" vectors,
-- REAL for GetFloat. Every cell NOT NULL: Mono.Data.Sqlite throws InvalidCastException on NULL or a wrong type.
-- "xx" means none. Tables may be empty; rows are only what the start (login, loading, main city) needs.
-- Ids: main city scene 1 (GameControllerHelper.MAIN_CITY_RES_ID), battle scene 101, arena levels 1-2,
-- first-deck cards 101-108 (CardType = CharFunc = CharType id), CharAttribute id = CharType*10 + level.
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
INSERT INTO "TranslationList" VALUES (62, '前', 'Top', '前', 'Top');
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

CREATE TABLE "SkillList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ProtoType" TEXT NOT NULL, "Description" TEXT NOT NULL, "AnimationName" TEXT NOT NULL, "TargetType" INTEGER NOT NULL, "MaxDistance" INTEGER NOT NULL, "MinDistance" INTEGER NOT NULL, "SkillMaxCount" INTEGER NOT NULL, "SkillLength" TEXT NOT NULL /*Fix64 text*/, "HitPointList" TEXT NOT NULL, "HitCollision1" TEXT NOT NULL, "HitCollision2" TEXT NOT NULL, "HitCollision3" TEXT NOT NULL, "HitCollision4" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigSkillList: 16 cols
INSERT INTO "SkillList" VALUES (100001, '近战', 'Default', '近战攻击：打锁定的目标。', 'ATTACK', 1, 100, 0, 1, '1', '0.5', 'Circle=1|200|0|0|400|0', 'xx', 'xx', 'xx', '1:Filter=1;Count=1;Effect=SkillDamage|100');
INSERT INTO "SkillList" VALUES (100002, '远射', 'Default', '远程攻击：向锁定的目标射出箭矢。', 'ATTACK', 1, 500, 0, 1, '1', '0.4', 'Circle=1|800|0|0|400|0', 'xx', 'xx', 'xx', '1:Filter=1;Count=1;Effect=Bullet|1|LockTarget|0|100|50|0|1200|1|3');
INSERT INTO "SkillList" VALUES (100003, '塔射', 'Default', '防御塔射击：向锁定的目标射出箭矢。', 'ATTACK', 1, 700, 0, 1, '1', '0.4', 'Circle=1|1000|0|0|400|0', 'xx', 'xx', 'xx', '1:Filter=1;Count=1;Effect=Bullet|1|LockTarget|0|300|0|0|1200|1|3');

CREATE TABLE "SceneList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "ResPath" TEXT NOT NULL, "BGM" TEXT NOT NULL, "BGM60" TEXT NOT NULL, "AddTime" TEXT NOT NULL, "Loading" TEXT NOT NULL, "CenterPoint" TEXT NOT NULL /*"x y z" ints*/, "BluePointList" TEXT NOT NULL, "RedPointList" TEXT NOT NULL, "SceneLogicType" INTEGER NOT NULL);  -- ConfigSceneList: 12 cols
INSERT INTO "SceneList" VALUES (1, '主城', '主城', 'MainCity', 'xx', 'xx', 'xx', 'xx', '0 0 0', 'xx', 'xx', 1);
INSERT INTO "SceneList" VALUES (101, '竞技场', '竞技场', 'Arena01', 'xx', 'xx', 'xx', 'xx', '0 0 0', '0 0 -1300|-550 0 -1000|550 0 -1000', '0 0 1300|-550 0 1000|550 0 1000', 2);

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

CREATE TABLE "IllegalLang_Vietnam" ("ID" INTEGER PRIMARY KEY NOT NULL, "Vietnam" TEXT NOT NULL);  -- ConfigIllegalLang_Vietnam: 2 cols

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

CREATE TABLE "CardLevelUp" ("ID" INTEGER PRIMARY KEY NOT NULL, "Rarity" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "CanLevelUp" INTEGER NOT NULL /*bool 0/1*/, "LevelUpCostFragment" INTEGER NOT NULL, "LevelUpCostGold" INTEGER NOT NULL, "Exp" INTEGER NOT NULL);  -- ConfigCardLevelUp: 7 cols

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
INSERT INTO "BulletList" VALUES (1, '箭矢', 'StraightMove', 'xx', 'xx', 'xx', '0|0', 'Circle=1|30|0|0|400|0', 'xx', '1:Filter=1;Count=1;Effect=SkillDamage|100');

CREATE TABLE "TriggerList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ProtoType" TEXT NOT NULL, "CreateGfx" TEXT NOT NULL, "TipGfx" TEXT NOT NULL, "LiveGfx" TEXT NOT NULL, "DestroyGfx" TEXT NOT NULL, "FilterFuncID" INTEGER NOT NULL, "TriggerTipTime" TEXT NOT NULL /*Fix64 text*/, "TriggerLiveGfxTime" TEXT NOT NULL /*Fix64 text*/, "TriggerLifeTime" TEXT NOT NULL /*Fix64 text*/, "TriggerDestroyGfxTime" TEXT NOT NULL /*Fix64 text*/, "TriggerCount" INTEGER NOT NULL, "TriggerStepTime" TEXT NOT NULL /*Fix64 text*/, "Once" INTEGER NOT NULL, "TriggerCollision" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigTriggerList: 17 cols

CREATE TABLE "SpellAttribute" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Type" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "SpellTime" TEXT NOT NULL /*Fix64 text*/, "EffectLevel" INTEGER NOT NULL, "SpellDamage" INTEGER NOT NULL, "SpellTowerDamage" INTEGER NOT NULL);  -- ConfigSpellAttribute: 8 cols

CREATE TABLE "LogicEventList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Description" TEXT NOT NULL, "CharType" INTEGER NOT NULL, "EventType" INTEGER NOT NULL, "EventPara" TEXT NOT NULL, "HitCollision" TEXT NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigLogicEventList: 7 cols

CREATE TABLE "ChestDetail" ("ID" INTEGER PRIMARY KEY NOT NULL, "ChestType" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "OpenTime" INTEGER NOT NULL, "BuyPrice" TEXT NOT NULL /*"x y z" ints*/, "AccPrice" TEXT NOT NULL /*"x y z" ints*/, "MinCopper" INTEGER NOT NULL, "MaxCopper" INTEGER NOT NULL, "Diamond" TEXT NOT NULL, "DiamondRate" TEXT NOT NULL, "CardCount" INTEGER NOT NULL, "CardTypeCount" INTEGER NOT NULL, "MaxRare" INTEGER NOT NULL, "MaxEpic" INTEGER NOT NULL, "RareRate" INTEGER NOT NULL, "EpicRate" INTEGER NOT NULL, "BonusCard" INTEGER NOT NULL);  -- ConfigChestDetail: 17 cols

CREATE TABLE "ChestInfo" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "Rarity" INTEGER NOT NULL, "Icon" TEXT NOT NULL, "Desc" TEXT NOT NULL);  -- ConfigChestInfo: 5 cols

CREATE TABLE "BuffList" ("ID" INTEGER PRIMARY KEY NOT NULL, "ProtoType" TEXT NOT NULL, "Name" TEXT NOT NULL, "Descript" TEXT NOT NULL, "AttributeFunc" TEXT NOT NULL, "AudioName" TEXT NOT NULL, "GfxResName" TEXT NOT NULL, "GfxBindNodeName" TEXT NOT NULL, "RimParameter" TEXT NOT NULL, "FlashParameter" TEXT NOT NULL, "OvelappedCount" INTEGER NOT NULL, "OverlapResetLifeTime" INTEGER NOT NULL /*bool 0/1*/, "StateConstParameter1" TEXT NOT NULL, "StateConstParameter2" TEXT NOT NULL, "StateConstParameter3" TEXT NOT NULL, "StateConstParameter4" TEXT NOT NULL, "StateConstParameter5" TEXT NOT NULL, "StateConstParameter6" TEXT NOT NULL, "StateConstParameter7" TEXT NOT NULL);  -- ConfigBuffList: 19 cols

CREATE TABLE "ArenaList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "NickName" TEXT NOT NULL, "Icon" TEXT NOT NULL, "SceneResID" INTEGER NOT NULL, "StartHonor" INTEGER NOT NULL, "DropHonor" INTEGER NOT NULL, "OpenCard" TEXT NOT NULL);  -- ConfigArenaList: 8 cols
INSERT INTO "ArenaList" VALUES (1, '一阶战场', '青铜竞技场', 'UI_arena_1', 101, 0, 0, '101|102|103|104|105|106|107|108');
INSERT INTO "ArenaList" VALUES (2, '二阶战场', '白银竞技场', 'UI_arena_2', 101, 400, 300, 'xx');

CREATE TABLE "ShopCard" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Rarity" INTEGER NOT NULL, "InitPrice" INTEGER NOT NULL, "Multiple" INTEGER NOT NULL, "Count" INTEGER NOT NULL);  -- ConfigShopCard: 6 cols

CREATE TABLE "ShopDiamond" ("ID" INTEGER PRIMARY KEY NOT NULL, "ChannelID" INTEGER NOT NULL, "Index" INTEGER NOT NULL, "ChannelName" TEXT NOT NULL, "ProductID" TEXT NOT NULL, "Icon" TEXT NOT NULL, "Title" TEXT NOT NULL, "Price" TEXT NOT NULL, "BuyPrice" INTEGER NOT NULL, "Recharge" INTEGER NOT NULL);  -- ConfigShopDiamond: 10 cols

CREATE TABLE "ShopGold" ("ID" INTEGER PRIMARY KEY NOT NULL, "Descript" TEXT NOT NULL, "Icon" TEXT NOT NULL, "Price" INTEGER NOT NULL, "Cropper" INTEGER NOT NULL);  -- ConfigShopGold: 5 cols

CREATE TABLE "TrainingList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "ArenaResID" INTEGER NOT NULL, "Type" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "OpenCard" TEXT NOT NULL, "CardLevel" TEXT NOT NULL, "ChestType" INTEGER NOT NULL, "ChestLevel" INTEGER NOT NULL);  -- ConfigTrainingList: 9 cols
INSERT INTO "TrainingList" VALUES (1, '训练营', 1, 1, 1, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 0, 0);
INSERT INTO "TrainingList" VALUES (2, '训练营', 1, 1, 2, '101|102|103|104|105|106|107|108', '2|2|2|2|2|2|2|2', 0, 0);
INSERT INTO "TrainingList" VALUES (3, '训练营', 1, 1, 3, '101|102|103|104|105|106|107|108', '3|3|3|3|3|3|3|3', 0, 0);
INSERT INTO "TrainingList" VALUES (11, '新兵训练一', 1, 0, 0, '101|103|105|106|110|112', '1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (12, '新兵训练二', 1, 0, 1, '101|102|103|104|110|112', '1|1|1|1|1|1', 1, 1);
INSERT INTO "TrainingList" VALUES (13, '新兵训练三', 1, 0, 2, '101|102|103|104|105|106|107|108', '1|1|1|1|1|1|1|1', 1, 1);

CREATE TABLE "TalkList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Type" INTEGER NOT NULL, "FaceResName" TEXT NOT NULL, "Word" TEXT NOT NULL, "AudioResName" TEXT NOT NULL);  -- ConfigTalkList: 5 cols

CREATE TABLE "TaskList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "TaskType" INTEGER NOT NULL, "SubTaskType" INTEGER NOT NULL, "TaskDescript" TEXT NOT NULL, "TaskIcon" TEXT NOT NULL, "TaskStartCondition" TEXT NOT NULL, "TaskFinishCondition" TEXT NOT NULL /*"x y z" ints*/, "ConditionCount" INTEGER NOT NULL, "Reward" TEXT NOT NULL /*"x y z" ints*/);  -- ConfigTaskList: 10 cols

CREATE TABLE "TournamentList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Type" INTEGER NOT NULL, "NormalLimit" INTEGER NOT NULL, "RareLimit" INTEGER NOT NULL, "EpicLimit" INTEGER NOT NULL, "LegendLimit" INTEGER NOT NULL, "Cost" INTEGER NOT NULL, "PlayerCount" INTEGER NOT NULL, "Award" TEXT NOT NULL);  -- ConfigTournamentList: 9 cols

CREATE TABLE "ClanFlagList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Icon" TEXT NOT NULL);  -- ConfigClanFlagList: 2 cols

CREATE TABLE "ClanLocationList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Location" TEXT NOT NULL);  -- ConfigClanLocationList: 2 cols

CREATE TABLE "TriggerLevelUp" ("ID" INTEGER PRIMARY KEY NOT NULL, "TriggerID" INTEGER NOT NULL, "Level" INTEGER NOT NULL, "CreateGfx" TEXT NOT NULL, "TriggerLifeTime" TEXT NOT NULL /*Fix64 text*/, "TriggerDestroyGfxTime" TEXT NOT NULL /*Fix64 text*/, "TriggerCount" INTEGER NOT NULL, "TriggerStepTime" TEXT NOT NULL /*Fix64 text*/, "Once" INTEGER NOT NULL, "CollisionFunc" TEXT NOT NULL);  -- ConfigTriggerLevelUp: 10 cols

CREATE TABLE "CardContribute" ("ID" INTEGER PRIMARY KEY NOT NULL, "NormalContribute" INTEGER NOT NULL, "RareContribute" INTEGER NOT NULL, "NormalRequest" INTEGER NOT NULL, "RareRequest" INTEGER NOT NULL, "NormalGold" INTEGER NOT NULL, "NormalExp" INTEGER NOT NULL, "RareGold" INTEGER NOT NULL, "RareExp" INTEGER NOT NULL, "ContributeMax" INTEGER NOT NULL);  -- ConfigCardContribute: 10 cols

CREATE TABLE "SignRewardList" ("ID" INTEGER PRIMARY KEY NOT NULL, "Period" INTEGER NOT NULL, "Reward" TEXT NOT NULL /*"x y z" ints*/, "Count" INTEGER NOT NULL, "AccReward" TEXT NOT NULL /*"x y z" ints*/);  -- ConfigSignRewardList: 5 cols

CREATE TABLE "Bot" ("ID" INTEGER PRIMARY KEY NOT NULL, "Name" TEXT NOT NULL, "BaseHonor" INTEGER NOT NULL, "LowHonor" INTEGER NOT NULL, "HighHonor" INTEGER NOT NULL, "OpenCard" TEXT NOT NULL, "CardLevel" TEXT NOT NULL, "Exp" INTEGER NOT NULL);  -- ConfigBot: 8 cols

CREATE TABLE "BuyEnergyInfo" ("ID" INTEGER PRIMARY KEY NOT NULL, "BuyEnergyCount" INTEGER NOT NULL, "CostDiamond" INTEGER NOT NULL);  -- ConfigBuyEnergyInfo: 3 cols

COMMIT;
