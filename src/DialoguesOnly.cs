/*
 * Holds two fixed collections of short lines, one Chinese and one English, and hands them out one
 * at a time as display text. The static constructor fills both lists and then builds shuffled
 * array copies, so the arrays exist before any public member runs. PickChineseWord and
 * PickEnglishWord walk the shuffled arrays with a wrapping cursor per language. The Test methods
 * walk the unshuffled lists with those same cursors. Every returned line passes through
 * constructLine, which turns the stored text-hyphen-attribution form into the displayed form.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static, so every caller shares one set of lists, arrays and cursors; there is no per-instance
/// state.
/// </summary>
public static class DialoguesOnly
{
    /// <summary>
    /// Source lists in authoring order. Each is null until its generator runs in the static
    /// constructor, and every Shuffle and Test call reads it again.
    /// </summary>
    static List<string> cn_memes;
    static List<string> en_memes;
    /// <summary>
    /// Shuffled copies rebuilt by Shuffle. The Pick methods index into these, so their lengths
    /// bound index_cn and index_en.
    /// </summary>
    static string[] cn_memes_arr;
    static string[] en_memes_arr;
    static Dictionary<string, string> en_dict = new Dictionary<string, string>();
    /// <summary>
    /// Next position to read for each language. The Pick and Test methods share it, so mixing them
    /// advances one cursor. Shuffle does not reset it, and it stays in range because each array has
    /// the same length as its list.
    /// </summary>
    static int index_cn = 0, index_en = 0;
    /// <summary>
    /// Swap buffer reused by both shuffle loops.
    /// </summary>
    static string temp;
    static DialoguesOnly()
    {
        // The generators must run before Shuffle, because Shuffle calls ToArray on the lists and
        // each list field is null until its generator assigns it.
        ChineseDialoguesGenerator();
        EnglishDialoguesGenerator();
        Shuffle();
    }
    /// <summary>
    /// Can be called again to reorder. It rebuilds each array from its list rather than reshuffling
    /// the previous order, so a result never depends on an earlier shuffle.
    /// </summary>
    public static void Shuffle()
    {
        cn_memes_arr = cn_memes.ToArray();
        for (int i = 0; i < cn_memes_arr.Length; i++)
        {
            // Swaps position i with any index across the whole array; Random.Range with int
            // arguments excludes the upper bound. When random equals i, the element stays in
            // place. Example: with 3 items and i = 0, random may be 0, 1 or 2.
            int random = Random.Range(0, cn_memes_arr.Length);
            temp = cn_memes_arr[random];
            cn_memes_arr[random] = cn_memes_arr[i];
            cn_memes_arr[i] = temp;
        }

        // The same pass for the English array, bounded by its own length.
        en_memes_arr = en_memes.ToArray();
        for (int i = 0; i < en_memes_arr.Length; i++)
        {
            int random = Random.Range(0, en_memes_arr.Length);
            temp = en_memes_arr[random];
            en_memes_arr[random] = en_memes_arr[i];
            en_memes_arr[i] = temp;
        }
    }
    static void ChineseDialoguesGenerator()
    {
        // Each entry is text, one hyphen, then an attribution that may be empty, and constructLine
        // relies on exactly one hyphen. An embedded \n forces a line break where the text is
        // shown.
        List<string> l = new List<string>();
        l.Add("一直饿, 一直蠢。-我");
        l.Add("你的时间是有限的, 所以不要浪费它过和别人一样的生活。-史蒂夫·乔布斯");
        l.Add("如果你享受浪费时间, 时间就没浪费。\n-伯兰特·罗素");
        l.Add("我会选一个懒人去做一件难事, 因为懒人总会找到一个简单的方法。-比尔·盖茨");

        l.Add("如果你觉得你的老板很愚蠢:\n他要是再聪明一点就不会雇佣你了。-");
        l.Add("润吧, 不要再把十块钱的时间\n花在一块钱的工作上了。-");
        l.Add("我在工作中总是付出100%的努力: 星期一10%, 星期二23%, 星期三40%, 星期四22%, 星期五5%。-");
        l.Add("避开晚高峰的方法: 中午就下班。-");
        l.Add("真的很喜欢上班,\n累死累活还没钱的感觉令我着迷。-");
        l.Add("老板说公司离了谁都能转,\n但我请一天假, 他又不同意。-");
        l.Add("您好, 请问, 好的, 收到, 谢谢。-");
        l.Add("今年20, 工龄40。-");
        l.Add("这个点不叫下班, 叫出狱。-");

        l.Add("到星期一, 灵魂就是一片白雾。-朱生豪");
        l.Add("大脑是一个奇妙的器官: 它在你起床的那一刻开始工作, 直到你进入办公室才停止。\n-罗伯特·弗罗斯特");
        l.Add("现在很多人都有学士学位、硕士学位甚至博士学位, 但是硬是找不到一个工位。-");
        l.Add("老板跟我说, 每次汇报都要用一个笑话来开头。于是我在第一张幻灯片上放了我的银行卡余额。-");
        l.Add("我开会的时候常常会想, 他们是怎么把这么大的会议桌弄进来的。-");
        l.Add("上班时间进行的球赛往往比下班时的更精彩。-");
        
        l.Add("我现在就是这样, 一天到晚在那儿做事,\n全是我不爱做的。-老舍");
        l.Add("我的头脑总是枯竭, 但我装作没这回事。\n-博尔赫斯");
        l.Add("在现实的社会里, 我等于一个废物。-张爱玲");
        l.Add("我在工作中得到了很多锻炼:\n妄下结论, 推卸责任, 持续拖延。-");
        l.Add("机会都是留给有准备的人,\n没机会的瞎准备什么。-");
        l.Add("不要为明天发愁, 今天的愁赶紧发,\n不然明天愁上加愁。-");
        l.Add("工作的时候就会明白, 一回生二回熟,\n三回以后都你来。-");
        l.Add("人是铁饭是钢, 记得吃饭。-");
        l.Add("吃饭不积极, 思想有问题。-");
        l.Add("长命功夫长命做, 珍惜身体。-");
        l.Add("百事可乐, 还是可口可乐?-");
        l.Add("你觉得我们将去往何方?\n我想去码头整点薯条。-");
        l.Add("台上1分钟, 台下60秒。-");
        l.Add("做人没有理想, 那跟咸鱼有什么区别?-");
        l.Add("每天少吃一顿饭, 时间一长就省下很大一笔钱,\n这笔钱留着日后看胃病用。-");
        l.Add("你的朋友圈好久没提及星球, 银河、宇宙、梦想、文学了, 怎么了是不是跟我一样去打工了?-");
        l.Add("世界上最短的距离就是\"我上班了\"\n到\"我想下班了\"。-");
        l.Add("钱确实是身外之物, 都在别人的口袋里。-");
        l.Add("生活如意, 频繁地刷手机;\n生活不如意, 焦虑地刷手机。-");
        l.Add("没人等你下班, 但总是有35个待办事项在等你。-");
        l.Add("谈恋爱吗? 谈两天吧, 我周末没事。-");
        l.Add("上班=有钱, 有钱=快乐, 所以上班=快乐多。-");
        l.Add("我太爱上班了, 这种累死累活还挣不到钱的感觉太让人着迷了。-");
        l.Add("月薪一千五, 命比咖啡苦。-");
        l.Add("如果我有什么让你不喜欢的地方,\n麻烦你自己克服一下。-");
        l.Add("今天的会议主题是:\n《如何减少无意义的会议》。-");
        l.Add("你今天来得好早啊, 不, 我昨天来的。-");
        l.Add("买东西是因为人们, 都需要道具来想象生活。-");
        l.Add("开着汽车, 去健身房里, 骑自行车。-");
        l.Add("周末的我: 轻松熬夜, 2点才睡\n工作日的我: 焦虑熬夜, 2点才睡。-");
        l.Add("打起精神3分钟就能做完事情,\n但是打起精神却要3小时。-");
        l.Add("当手里的活儿多到不知该从何下手的时候,\n我们就应该静下心来玩手机。-");

        l.Add("如果我们觉得还有人是正常人,\n那只是因为我们还不够了解他。\n-格蒙德·弗洛伊德");
        l.Add("失眠是大脑对我们白天所有忘记思考的事情的报复。-诺曼·梅勒");
        l.Add("不要因为睡懒觉, 而感到自责, 因为你起来也创造不了什么有用的价值。-伯兰特·罗素");
        l.Add("人际交往的高段位技巧: \n热情、大方、一问三不知。-王朔");
        l.Add("假如做事要面面俱到,\n那就什么事都不能做了。-鲁迅");
        l.Add("工作的最重要形式之一就是休息。\n-马林诺夫斯基");
        l.Add("我想过上一种不被闹钟吵醒的生活。-余华");
        l.Add("我的修身原则: 不工作、没人管、一个人。\n-木心");
        l.Add("任何苦难, 都能把我打倒。-卡夫卡");
        l.Add("911年7月15日: 打牌。-胡适");
        l.Add("我从没喜欢过工作, 我的目标永远是得过且过。\n-雷蒙德·卡佛");
        l.Add("没有钱用又懒得去挣钱,\n请您给我寄一些钱过来吧。-契诃夫");
        l.Add("我什么都能拒绝, 除了诱惑。-王尔德");
        l.Add("尽我最大力量, 别的就管他娘。-张爱玲");
        l.Add("你凭什么认为你十年寒窗,\n能抵得过我三代从商。-盛田昭夫");
        l.Add("1858年9月20日: 很累不想爱了,也不想劳动了。\n-托尔斯泰");
        l.Add("你想干什么? 我想游手好闲。-毛姆");
        l.Add("精神濒临崩溃的症状之一, 就是相信自己的工作非常重要。-伯兰特·罗素");
        l.Add("你爱当笨蛋就去当吧, 你有这个权利。\n-王小波");
        l.Add("我何必想这些屁事, 这根本不该是我的事。\n-王小波");
        l.Add("猪是否能快乐地像人, 我们不知道, 但是人容易满足地像猪, 我们是经常看见的。-钱钟书");
        l.Add("\"应该\"是一个没用的词, 它指的是没有发生的事情, 它属于一个平行宇宙, 属于另一个维度的空间。-玛格丽特·阿特伍德");
        l.Add("你不要说我喜欢你,\n你要说这夏夜的月色真美丽。-夏目漱石。");
        l.Add("不受教育的人, 因为不识字, 上人的当; 受教育的人, 因为识了字, 上印刷品的当。-钱钟书");
        l.Add("铁杵能磨成针, 但木杵只能磨成牙签。-李敖");
        l.Add("别人的痛苦才是艺术源泉, 而你去受苦, 只会成为别人的艺术源泉。-王小波");
        l.Add("人之患, 在好为人师。-孟子");
        l.Add("如果一直战斗, 就无法同时发笑了。-杜尚");
        l.Add("如果你觉得自己很蠢, 请记住美国队长在复仇者联盟2里想要掐死一个机器人(奥创)。-");
        l.Add("如果你觉得自己没用, 请记住还有人在奥运会上担任游泳比赛的救生员。-");
        l.Add("生活里80%的痛苦来源于打工, 但是我知道, 如果不打工, 就会有100%的痛苦来源于没钱, 所以在打工和没钱之间, 我选择打工。-");
        l.Add("坐地铁过安检时候检测仪一直响, 口袋里全部东西都掏出来了还是解决不了, 后来才意识到, 检测出的是我钢铁般的意志。-");
        l.Add("今天去看牙医, 牙医问我: 年纪轻轻的牙齿怎么磨损这么严重? 我说这些年, 我都是咬着牙过来的。-");
        l.Add("只要我够努力, 老板一定会过上他想要的生活！-");
        l.Add("打工赚不了几个钱, 但是多打几份工可以让你没时间花钱。-");
        l.Add("累吗? 累就对了, 舒服是留给有钱人的。-");
        l.Add("冷吗? 冷就对了, 温暖是留给开小轿车的人。-");
        l.Add("什么都敢做, 就是不敢迟到, 因为迟到扣钱。-");
        l.Add("我不是懒, 我就是忙得不明显。-");
        l.Add("之前也考虑过宾利和保时捷, 后来还是选择了公交, 人多, 热闹。-");
        l.Add("那些上来就问你工作的人, 其实内心, 在计算对你的尊重程度。-");
        l.Add("钱是能买到快乐的, 你看老板就能用微薄的工资, 买走你的快乐呀。-");
        l.Add("卷心菜, 有想卷的心, 但是菜。-");
        l.Add("当你发朋友圈说早安的时候我已经卸了一车的水泥了-");
        l.Add("漫长的岁月, 竟没有一天适合上班-");
        l.Add("能让人立马翻身的职业, 应该只有搓澡工-");
        l.Add("想的都是问题, 做的才有答案-");
        l.Add("生活不曾取悦我, 所以我创造了生活-");
        l.Add("人只有在懦弱的时候才渴望绝对的公平-");
        l.Add("我的财富很自由, 每当它要离开, 我都拦不住-");
        l.Add("美式很苦? 比生活甜多了-");
        l.Add("活得太轻松, 总会满脑子爱情, 我都是想着赚钱-");
        l.Add("七日不见, 如隔一周-");
        l.Add("风浪越大, 鱼越贵。-高启强");
        l.Add("其实也没啥事, 不就是上学吗, 不就是生活吗, 人活着哪有不疯的时候。-");
        l.Add("磨刀不误砍柴工, 考完硕士再考公-");
        l.Add("很喜欢听课, 有种不知所云的感觉-");
        l.Add("很喜欢早起, 有种魂飞魄散的感觉-");
        l.Add("在天愿做比翼鸟, 在地怨为大学生-");
        l.Add("一杯茶一道题, 从早到晚搞学习-");
        l.Add("我在刷题和刷完中, 选择了刷手机-");
        l.Add("真正的学生, 敢于直面崭新的课本-");
        l.Add("你理应去地狱的, 但是你一直在考研, 我们就当作你已经服完刑了-");
        l.Add("翻书马冬梅, 合书孙红雷-");
        l.Add("最大的矛盾是, 考试的知识文化需要同落后的记忆力之间的矛盾-");
        l.Add("形而上学 不行退学-");
        // Assigned only after every entry is added, so cn_memes stays null until the list is
        // complete.
        cn_memes = l;
    }

    static void EnglishDialoguesGenerator()
    {
        // Uses the same text-hyphen-attribution form as the Chinese list; entries ending in a
        // hyphen show no attribution.
        List<string> l = new List<string>();

        l.Add("If you ever feel dumb, just remember that Captain America tried to choke a robot in \"Avengers 2\".-");
        l.Add("If you ever feel useless, just remember that someone is a lifeguard for the Olympic swimming game.-");
        l.Add("Yesterday you said tomorrow-");
        l.Add("Live in the moment-");
        l.Add("C'est La Vie-");
        l.Add("There's no place like home-");
        l.Add("Fish proposes, God disposes-");

        l.Add("Keep your friends close,\nbut your enemies closer.-The Godfather");
        l.Add("Here's Johnny!-The Shinning");
        l.Add("I am gonna make him an offer he can't refuse.\n-The Godfather");
        l.Add("I can do this all day-Captain America");
        l.Add("You are gonna need a bigger boat-Jaws");
        l.Add("You know some birds are not meant to be caged, their feathers are just too bright.\n-The shawshank redemption");

        l.Add("Stay Hungry, Stay Foolish.-Steve Jobs");
        l.Add("Your time is limited, so don't waste it living someone else's life.-Steve Jobs");
        l.Add("Amateus sit around and wait for inspiration. The rest of us just get up and go to work.\n-Stephen King");
        l.Add("Twenty years from now you'll be more disappointed by the things you did not do than the ones you did.-Mark Twain");
        l.Add("Insomnia is the mind's revenge for all the thoughts we forgot to have in the day.\n-Noman Mailer");
        l.Add("The only people we can think of as normal are those we don't yet know very well.\n-Sigmund Freud");
        l.Add("The time you enjoy wasting is not wasted time.\n-Bertrand Russell");
        l.Add("I choose a lazy person to do a hard job, because a lazy person will find an easy way to do it.-Bill Gates");
        l.Add("No man goes before his time, unless the boss leaves early.-Groucho Marx");
        l.Add("If you think your boss is stupid, remember: you wouldn't have a job if he was any smarter.\n-John Gotti");
        l.Add("Most of what we call management consists of making it difficult for people to get their work done.-Peter Drucker");
        l.Add("I am a friend of the workingman, and I would rather be his friend, than be one.\n-Clarence Darrow");
        l.Add("The best way to appreciate your job is to imagine yourself without one.-Oscar Wilde");
        l.Add("Most people work just hard enough not to get fired and get paid just enough money not to quit.-George Carlin");
        l.Add("Hard work never killed anybody, but why take a chance?-Edgar Bergen");
        l.Add("I like work; it fascinates me. I can sit and look at it for hours.-Jerome K. Jerome");
        l.Add("The only thing that ever sat its way to success was a hen.-Sarah Brown");
        l.Add("My keyboard must be broken, I keep hitting the escape key, but I'm still at work.-");
        l.Add("Every day I get up and look through the Forbes list of the richest people in America. If I'm not there, I go to work.-Robert Orben");
        l.Add("Delegate your work. Stop spending dollar time on penny jobs.-Mary Kay Ash");
        l.Add("I always give 100% at Work:\n10% Monday, 23% Tuesday, 40% Wednesday, 22% Thursday, and 5% Friday.-");
        l.Add("Beat the 5 o'clock rush, leave work at noon.-");
        l.Add("Time is an illusion. Lunchtime is doubly so.\n-Douglas Adams");
        l.Add("The brain is a wonderful organ; it starts working the moment you get up in the morning and does not stop until you get into the office.-Robert Frost");
        l.Add("People are still willing to do an honest day's work. The problem is they want a week's pay for it.-Joey Adams");
        l.Add("Sometimes I spend the whole meeting wondering how they got the big meeting table through the door.-");
        l.Add("The reward for good work is more work.\n-Francesca Elisia");
        l.Add("It's just a job. Grass grows, birds fly, waves pound the sand. I beat people up.\n-Muhammad Ali");
        l.Add("Executive ability is deciding quickly and getting somebody else to do the work.\n-Earl Nightingale");
        l.Add("Pride, commitment and teamwork are words they use to get you to work for free.-");
        l.Add("My boss told me to start every presentation with a joke. The first slide was my paycheck.-");
        l.Add("A lot of fellows nowadays have a B.A., M.D., or Ph.D. Unfortunately, they don't have a J.O.B.\n-Fats Domino");
        l.Add("When a man tells you that he got rich through hard work, ask him: \"Whose?\".-Don Marquis");
        l.Add("Early to bed and early to rise probably indicates unskilled labor.-John Ciardi");
        l.Add("A baseball game is twice as much fun if you're seeing it on the company's time.\n-William C. Feather");
        l.Add("Coworkers are like Christmas lights. They hang together, half of them don't work and the other half aren't so bright.-");
        l.Add("I always wanted to be somebody, but now I realize I should have been more specific.\n-Lily Tomlin");
        l.Add("Education costs money. But then again so does ignorance.-Sir Claus Moser");
        l.Add("The only place success comes before work is in the dictionary.-Vince Lombardi");
        l.Add("I always arrive late at the office, but I make up for it by leaving early.-Charles Lamb");
        l.Add("A diamond is merely a lump of coal that did well under pressure.-Henry Kissenger ");
        l.Add("My son is now an \"entrepreneur\" That's what you're called when you don't have a job.\n-Ted Turner");

        l.Add("After Monday and Tuesday,\neven the calendar says WTF.-");
        l.Add("Think like a proton. Always positive.-");
        l.Add("Hustle until your haters ask if you're hiring.\n-Steve Maraboli");
        l.Add("I quit my job working for Nike.\nJust couldn't do it anymore.-");
        l.Add("I got fired from the unemployment office, and still had to show up the next day.-");
        l.Add("What's Forrest Gump's password? '1Forrest1'.-");
        l.Add("Boss told me that as a security guard, it's my job to watch the office. I'm on season 6, but I'm not sure what it's got to do with security.-");
        l.Add("Nothing ruins a Friday more than\nrealizing it's Tuesday.-");
        l.Add("Which day do potatoes fear the most? \"Fryday\".-");
        l.Add("Boss told me to have a good day, so I went home.-");
        l.Add("What does a baby computer call his father? \"Data\".-");
        l.Add("Why do I drink coffee? I like to do stupid things faster and with more energy.-");
        l.Add("What's the best thing about teamwork?\nSomeone else to blame.-");
        l.Add("What is an alien's favorite place on a computer? The space bar.-");
        l.Add("How many computer programmers does it take to change a lightbulb?\nNone, that's a hardware issue.-");
        l.Add("What's the difference between a lawyer and God? God doesn't think he's a lawyer.-");
        l.Add("I get plenty of exercise at work: jumping to conclusions, pushing my luck, and dodging deadlines.-");
        l.Add("Why did the employee get fired from the calendar factory? They took a day off.-");
        l.Add("I always tell new hires “Don't think of me as your boss. Think of me as your friend who can fire you.\"-");
        l.Add("The proper way to use a stress ball is to throw it at the last person who upset you.-");
        l.Add("What did the computer do at lunchtime?\nHad a byte.-");
        l.Add("A bus station is where a bus stops. A train station is where a train stops.\nOn my desk I have a workstation...-");
        l.Add("All I ask is the chance to prove that money can't buy happiness. Can you give me that chance?-");
        l.Add("I got a job at a paperless office. Everything was great until I needed to use the bathroom.-");
        l.Add("The first five days after the weekend\nare the hardest.-");
        l.Add("Some say the glass is half full, others say the glass is half empty. Engineers say the glass is twice as big as necessary.-");
        l.Add("Lately, coworkers have been writing names on the food in the office fridge. I'm currently eating a sandwich named Kevin.-");
        // Shuffle and the Test methods read this field, so it must be set before either runs.
        en_memes = l;
    }

    public static string PickChineseWord()
    {
        // Reads before advancing, so the first call after startup returns element 0 of the
        // shuffled array.
        string sentence = cn_memes_arr[index_cn];
        index_cn++;
        // Wraps the cursor after the last element. Example: with 3 entries and index_cn = 2, the
        // call returns element 2 and resets the cursor to 0, so the same shuffled order repeats.
        // An empty array would throw on the read above.
        if(index_cn > cn_memes_arr.Length - 1)
        {
            index_cn = 0;
        }
        return constructLine(sentence);
    }
    public static string PickEnglishWord()
    {
        // The same read-then-advance cycle over the English shuffled array, using index_en.
        string sentence = en_memes_arr[index_en];
        index_en++;
        if(index_en > en_memes_arr.Length - 1)
        {
            index_en = 0;
        }
        return constructLine(sentence);
    }
    /// <summary>
    /// Returns entries in authoring order by building a fresh array from cn_memes on each call. It
    /// still moves the same index_cn as PickChineseWord, and because the list and the shuffled
    /// array have equal length, the shared cursor stays in range either way.
    /// </summary>
    public static string TestChineseWord()
    {
        string[] l = cn_memes.ToArray();
        string sentence = l[index_cn];
        index_cn++;
        if(index_cn > l.Length - 1)
        {
            index_cn = 0;
        }
        return constructLine(sentence);
    }
    /// <summary>
    /// The English counterpart, reading en_memes in order and advancing index_en.
    /// </summary>
    public static string TestEnglishWord()
    {
        string[] l = en_memes.ToArray();
        string sentence = l[index_en];
        index_en++;
        if(index_en > l.Length - 1)
        {
            index_en = 0;
        }
        return constructLine(sentence);
    }
    /// <summary>
    /// Turns the stored form into displayed text by splitting on every hyphen. Example: "A-B" gives
    /// "A - B", and "A-" gives just "A".
    /// </summary>
    public static string constructLine(string input)
    {
        string[] s = input.Split("-");
        // An entry with no hyphen, or with more than one, yields a part count other than 2. In
        // that case the fixed error prefix plus the text before the first hyphen is returned
        // instead of throwing, for Chinese and English input alike.
        if(s.Length != 2)
        {
            return "PickEnglishWord ERROR - 106: " + s[0];
        }
        else
        {
            if(s[1].Length == 0)  //如果只有第一句, 而第二句是空
            {
                return s[0];
            }
            else
            {
                // Adds the spaces around the dash that the stored form leaves out.
                return s[0] + " - " + s[1];
            }
        }
    }
}
